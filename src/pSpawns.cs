/*
 * Shared spawn state, found by FindObjectOfType on first access: holds car and booster prefabs,
 * caps bots at 10 plus twice the current level (level 3 allows 16), and counts t down to 0 after
 * each spawn for spawn points to wait on.
 */
using UnityEngine;

public class pSpawns : MonoBehaviour {
	private static pSpawns _instance;
	public static pSpawns Instance {
		get {
			if(_instance == null) 
			{
				_instance =  FindObjectOfType<pSpawns>();
			}
			
			return _instance;
		}
	}
	public GameObject[] CarAI;
	public GameObject[] Booster;
	public int maxBotOnScene;
	public int currentBotOnScene;
	public int timeDelay;
	public pSpawn[] spawnPoints;
	public float t = 0;
	void Start () {
		maxBotOnScene = 10 + FinderForPlayer.Instance.playerInfo.LevelCurrent *2;
	}
	public bool CheckCanSpawn()
	{
		if(currentBotOnScene < maxBotOnScene)
			return true;
		return false;
	}
	public bool on = false;
	void Update () {
		t -= Time.deltaTime;
		if (t <= 0)
			t = 0;
		else {
			on = false;
		}
	}
}
