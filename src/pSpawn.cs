/*
 * Spawn point that, when the shared pSpawns delay is at zero and the player is between 47 and 70
 * units away, spawns a random AI car and a random booster 3 units above itself on 90 of 100 rolls,
 * if pSpawns allows more bots. Each spawn bumps the bot count and restarts the shared delay.
 */
using UnityEngine;

public class pSpawn : MonoBehaviour {

	public bool on = false;
	private Transform trpl;
	private pSpawns spwns;
	private GameObject go;
	private float t;
	public float tdelay;
	private int ttt;
	private float dst,dst1=47,dst2=70;
	// Use this for initialization
	void Start () {
		trpl = FinderForPlayer.Instance.curplayer.transform;
		spwns = pSpawns.Instance;
		t = spwns.timeDelay;
		// Only the marker's mesh is removed, so the point is invisible at runtime.
		Destroy (GetComponent<MeshRenderer> ());
	}
	
	// Update is called once per frame
	void Update () {
		if (spwns.t == 0) {
			dst = Vector3.Distance (transform.position, trpl.position);
			if (Random.Range (0, 100) < 90 && dst > dst1 && dst < dst2) {
				Debug.Log ("CreateBot");
				if (spwns.CheckCanSpawn ()) {

					if (Random.Range (0, 50) < 50) {
						go = Instantiate (spwns.Booster [Random.Range (0, spwns.Booster.Length)], transform.position + new Vector3 (0, 3, 0), Quaternion.Euler (0, 90, 270)) as GameObject;
					}
					spwns.currentBotOnScene++;
					go = Instantiate (spwns.CarAI [Random.Range (0, spwns.CarAI.Length)], transform.position + new Vector3 (0, 3, 0), Quaternion.identity) as GameObject;
					spwns.on = false;
					spwns.t = spwns.timeDelay;
				}
			}
		}
	}
}
