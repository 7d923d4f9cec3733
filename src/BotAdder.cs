/*
 * Spawns bot prefabs at random positions in a square of side 2*radius around this object, with a
 * random yaw. It spawns once at Start, or every botTimeDelay seconds when makeNewBots is set, and
 * only while GameController.CanMakeBot allows it.
 */
using UnityEngine;

public class BotAdder : MonoBehaviour {

	public float radius;
	public float botTimeDelay;
	public GameObject bot;
	public bool makeNewBots;

	private float _t;
	private GameController gm;

	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameController").GetComponent<GameController>();
		if(makeNewBots)
			_t = botTimeDelay;
		else
			MakeBot();
	}
	
	// Update is called once per frame
	void Update () {
		if(makeNewBots)
		{
			_t -= Time.deltaTime;
			if(_t <= 0)
			{
				_t = botTimeDelay;
				MakeBot();
			}
		}
	}

	void MakeBot()
	{
		if(gm.CanMakeBot())
		{
			Vector3 pos = new Vector3(Random.Range(-radius, radius), 0, Random.Range(-radius, radius));
			Instantiate(bot, transform.position+pos, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0)));
		}
	}
}
