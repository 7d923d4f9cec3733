/*
 * Spawns one bot once the GameController reaches its last wave, then clears makeNewBots so it
 * happens only once.
 */
using UnityEngine;

public class botIsBosHitler : MonoBehaviour
{
	public float radius;
	public float botTimeDelay;
	public GameObject bot;
	public bool makeNewBots;
	float _t;

	GameController gm;

	// Use this for initialization
	void Start()
	{
		gm = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(makeNewBots && gm.waveNumber == gm.waveMAX)
		{
			MakeBot();

			makeNewBots = false;
		}
	}

	void MakeBot()
	{
		// The point is random within a square of half-width radius around this object, with a
		// random yaw.
		Vector3 c = new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
		Instantiate(bot, transform.position + c, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
	}
}
