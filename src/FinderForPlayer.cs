/*
 * Runs one level. Awake loads saved progress, derives the kill goal, time limit and enemy power,
 * collects spawn points, and keeps only the car chosen in PlayerPrefs. UI handlers forward input
 * flags and firing to that car's pPlayer and weapon controller, and Update refreshes the kill,
 * best score and ammo texts. CheckWin starts a delayed Win, which scores up to three stars, saves
 * progress and rewards points. Button2 pulses the scale of the object named in UI.button, which
 * UI.ButtonPick sets by raycasting under the touch or mouse; ON keeps the screen awake and
 * survives scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FinderForPlayer : MonoBehaviour {
	static FinderForPlayer _instance;
	/// <summary>
	/// The instance is looked up on first access and cached; it stays null while no FinderForPlayer
	/// exists in the scene.
	/// </summary>
	public static FinderForPlayer Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType<FinderForPlayer>();
			}
			return _instance;
		}
	}


	public GameObject bandit;
	public GameObject[] playerCars;
	public int curCar;
	public WeaponController weaponController;
	Rigidbody rbb;
	public Transform wBar;
	float twb;
	float dst;
	bool isgamover = false;

	public pSpawn[] pspawns;
	public Vector3[] vspawns;
	public pPlayer curplayer;
	public Image enemyHealthBar;
	public GameObject enemyHealth;
	public float timer=0f;
	public Text killStreak,bulletInMag;
	public int needKills;
	public int currentKills;
	public float enemyPower;
	public PlayerData playerInfo;
	public float timerLimit;
	public bool isSurvival=false;
	public GameObject boosterPrefab;
	public GameObject parentBooster;
	public Text bestScoreText;
	public int bestScore;
	public GameObject LoseFon;
	[Header("Win Screen")]
	public Image[] stars;
	public Sprite activeStar;
	public Sprite disableStar;
	public Text rewardText;
	public TimerB timerMission;




	// Use this for initialization
	public void Awake (){
		// Loader must run first, because MissionGenerator derives everything from
		// playerInfo.LevelCurrent.
		Loader ();
		MissionGenerator ();
		
		GameObject[] spawnObjects = GameObject.FindGameObjectsWithTag("Spawn");
		pspawns = new pSpawn[spawnObjects.Length];
		for (int i = 0; i < spawnObjects.Length; i++) {
			pspawns [i] = spawnObjects [i].GetComponent<pSpawn> ();
		}
		vspawns = new Vector3[spawnObjects.Length];
		for (int i = 0; i < spawnObjects.Length; i++) {
			vspawns [i] = spawnObjects [i].transform.position;
		}

		// Every car except the saved index is destroyed, so CurrentCar must be a valid index into
		// playerCars.
		curCar = PlayerPrefs.GetInt ("CurrentCar");
		for (int i = 0; i < playerCars.Length; i++) {
			if (i != curCar) {
				Destroy (playerCars [i]);
			}
		}
		playerCars [curCar].SetActive (true);
		rbb = bandit.GetComponent<Rigidbody> ();
		curplayer = playerCars [PlayerPrefs.GetInt ("CurrentCar")].GetComponent<pPlayer> ();
		weaponController = curplayer.weaponController;

		bestScore = PlayerPrefs.GetInt ("BestScore", 0);
	}
	public void SetMove(bool On){
		curplayer.Move = On;
	}
	public void SetKU(bool b){
		curplayer.KU = b;
	}
	public void SetKD(bool b){
		curplayer.KD = b;
	}
	public void SetKL(bool b){
		curplayer.KL = b;
	}
	public void SetKR(bool b){
		curplayer.KR = b;
	}
	public void SetKX(bool b){
		curplayer.KX = b;
	}
	/// <summary>
	/// The counter makes every sixth call (when it passes 5) show GBNHZshow and reset before the
	/// time scale is set, e.g. 0 to pause and 1 to resume.
	/// </summary>
	public void SetTime(float t){
		adsCountPause++;
		if (adsCountPause > 5) {
			adsCountPause = 0;
			GBNHZshow.Instance.ShowNow ();
		}
		Time.timeScale = t;
	}
	public void LoadLevel(string s){
		Application.LoadLevel (s);
	}
	public void LoadLevelNext(string s){
		// "LevelCurrent" + 0 forms the key "LevelCurrent0", which Loader reads back after the
		// scene loads.
		PlayerPrefs.SetInt ("LevelCurrent" + 0, playerInfo.LevelCurrent + 1);
		Application.LoadLevel (s);
	}
	IEnumerator WaitWin(){
		yield return new WaitForSeconds (2f);
		
		Win ();
	}
	public IEnumerator WaitLose(){
		yield return new WaitForSeconds (2f);
		
		Lose ();
	}
	public void Win(){
		// CountTry counts wins and losses together; once it exceeds 2, every further result shows
		// GBNHZshow.
		if (PlayerPrefs.GetInt ("CountTry", 0) > 2) {
			GBNHZshow.Instance.ShowNow ();
		}
		PlayerPrefs.SetInt ("CountTry", PlayerPrefs.GetInt ("CountTry", 0) + 1);
		LANRIDORFlurry.Instance.pSetEventStr ("Win Level" + playerInfo.LevelCurrent);
		// conditions holds one flag per star: finishing (always set), health above 80% of
		// maxHealth, and the mission timer within timerLimit. star counts the flags, giving 1 to
		// 3.
		int[] conditions = new int[3];
		conditions[0]=1;
		int star = 1;

		if (playerCars [curCar].GetComponent<pPlayer> ().health >0.8f* playerCars [curCar].GetComponent<pPlayer> ().maxHealth) {
			conditions [1] = 1;
			star++;
		}
		if (timerMission.s <= timerLimit) {
			conditions [2] = 1;
			star++;
		}
		// stars may hold at most three images, the length of conditions.
		for (int i = 0; i < stars.Length; i++) {
			if (conditions [i] == 1) {
				stars [i].sprite = activeStar;
			} else {
				stars [i].sprite = disableStar;
			}
		}
		// Stars are saved per level under "lvl0_" plus LevelCurrent+1 (level 0 is "lvl0_1"), and
		// only a higher count overwrites the saved one.
		string saveLevelStr = "lvl"+0+"_"+(playerInfo.LevelCurrent+1).ToString();

		if (star > PlayerPrefs.GetInt (saveLevelStr, 0)) {
			PlayerPrefs.SetInt (saveLevelStr, star);
		}
		// The next level is unlocked only when this level was the furthest one reached.
		if (playerInfo.LevelEnded <= playerInfo.LevelCurrent) {
			PlayerPrefs.SetInt ("LevelEnded" + 0, playerInfo.LevelCurrent + 1);
		}
		// The reward is 20 points per star, e.g. 3 stars give 60.
		rewardText.text=(20*star).ToString();
		playerCars [curCar].GetComponent<pPlayer> ().scores +=20*star;
		playerCars [curCar].GetComponent<pPlayer> ().Win ();
	}
	public void Lose(){
		if (PlayerPrefs.GetInt ("CountTry", 0) > 2) {
			GBNHZshow.Instance.ShowNow ();
		}
		PlayerPrefs.SetInt ("CountTry", PlayerPrefs.GetInt ("CountTry", 0) + 1);
		LANRIDORFlurry.Instance.pSetEventStr ("Lose Level" + playerInfo.LevelCurrent);
		playerCars [curCar].GetComponent<pPlayer> ().Lose ();
	}
	public void SetFire(bool on){
		weaponController.SetFire (on);
	}
	public void UpdateScreen(){
		// Normal levels hide the best score panel and show progress such as "3/5". Survival shows
		// the raw kill count and saves a new best to PlayerPrefs as soon as it is beaten.
		if (!isSurvival) {
			if (bestScoreText.transform.parent.gameObject.activeSelf) {
				bestScoreText.transform.parent.gameObject.SetActive (false);
			}
			killStreak.text = string.Format ("{0}/{1}", currentKills, needKills);
		}
		else{
			killStreak.text =currentKills.ToString();
			bestScoreText.text = "Best "+bestScore.ToString ();
			if (currentKills > bestScore) {
				bestScoreText.text = currentKills.ToString ();
				bestScore = currentKills;
				PlayerPrefs.SetInt ("BestScore", bestScore);
			}
		}
		// currentWeaponId must be a valid index into weaponController.weapons.
		bulletInMag.text=weaponController.weapons[weaponController.currentWeaponId].bulletsInMag.ToString();
	}

	public void PlayerGenerator(){
		
	}
	public void CheckWin(){
		// Each kill is counted one at a time, so the win starts once, on the kill that reaches
		// needKills.
		if (currentKills == needKills) {
			StartCoroutine (WaitWin ());
		}
	}

	public void MissionGenerator(){
		LANRIDORFlurry.Instance.pSetEventStr ("Start Level" + playerInfo.LevelCurrent);

		// Odd levels need 5+(LevelCurrent-1)*8 kills and even levels need LevelCurrent*8. Level 1
		// therefore needs 5, level 2 needs 16, level 3 needs 21, and level 0 needs 5.
		if (playerInfo.LevelCurrent > 0) {
			if (playerInfo.LevelCurrent % 2 == 0) {
				
				needKills = (playerInfo.LevelCurrent ) * 8;
			} else {
				
				needKills = 5 + (playerInfo.LevelCurrent-1) * 8;
			}
		} else {
			
			needKills =5;
		}
		// Level 20 switches UpdateScreen to tracking a best score instead of progress toward
		// needKills.
		if (playerInfo.LevelCurrent == 20) {
			isSurvival = true;
		}


		// Enemy power grows with the square root of the level (2 at level 4), and the time limit
		// adds 10 seconds per level to 60 (100 at level 4).
		enemyPower = Mathf.Sqrt (playerInfo.LevelCurrent);
		timerLimit = 60 + playerInfo.LevelCurrent * 10;
	}
	public void Loader(){
		
		playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent" + 0, 0);
		playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded" + 0, 0);
	}
	int adsCountPause;
	void Update (){
		if (!isgamover) {
			if (Input.GetKeyDown (KeyCode.S)) {
				playerCars [curCar].GetComponent<pPlayer> ().scores +=500;
			}
			UpdateScreen ();
			v0 = v1;
			v1 = transform.position;
			Vector3.Distance (v0, v1);

			// The enemy health bar is shown only while timer is positive, and timer drops by the
			// frame time each frame.
			if (timer > 0) {
				timer -= Time.deltaTime;
				enemyHealth.SetActive (true);
			} else {
				enemyHealth.SetActive (false);
			}
		}
	}
	Vector3 v0, v1;
}

public class Button2:MonoBehaviour{
	int e;
	float t, angle;
	Vector3 replace;

	/// <summary>
	/// e steps through states: 0 is idle, 2 begins when this object becomes UI.button, and 1
	/// follows when phase 2 ends. Phase 1 runs only once this object is no longer UI.button.
	/// </summary>
	void Update(){
		int eg = 0;
		if (transform.name == UI.button) {
			if (e==0){e=2;}
			eg = 1;
		}

		if (e == 2){

			t += 20*Time.deltaTime;
			float temp = Mathf.Abs(Mathf.Sin (t))*(-0.15f)+1;
			if (temp>angle){
				// Lerp clamps its factor to 1, so at any frame time above 1 ms Time.deltaTime*1000
				// makes the scale jump straight to its target.
				transform.localScale = Vector3.Lerp(transform.localScale, transform.localScale*0.85f, Time.deltaTime*1000);
				t=0;
				e=1;
			}else{
				transform.localScale = Vector3.Lerp(transform.localScale, replace, Time.deltaTime*1000);
				angle=temp;
			}
		} else if (e == 1&&eg != 1){
			t += 20*Time.deltaTime;
			float temp2 = Mathf.Abs(Mathf.Cos (t))*(-0.15f)+1;
			if (temp2<angle){
				transform.localScale = Vector3.Lerp(transform.localScale, replace, Time.deltaTime*1000);
				t=0;
				e=0;
			}else{
				transform.localScale = Vector3.Lerp(transform.localScale, transform.localScale*0.85f, Time.deltaTime*1000);
				angle=temp2;
			}
		}
	}

	void  Start(){
		replace = transform.localScale;
		// The wobble starts from the resting scale; angle then tracks the last wobble value.
		angle = replace.x;
	}
}

public class ON:MonoBehaviour{
	void Start() {
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
		DontDestroyOnLoad (gameObject);
	}
}
public class UI : MonoBehaviour{
	/// <summary>
	/// Click marks a press in progress, butt becomes 1 for the release that follows a press, and
	/// button holds the name of the collider hit.
	/// </summary>
	public static int Click, butt;
	public static float x;
	public static float y;
	public static float x1;
	public static float y1;
	public static bool TouchPad;

	public static string button=null;

	void  Awake(){
		TouchPad = false;
	}

	/// <summary>
	/// With u0 == 0, presses and releases are tracked. Any other value only stores the hit point in
	/// x and y, and only in mouse mode.
	/// </summary>
	public static void ButtonPick(Camera GUICam, int u0) {
		if (TouchPad) {
			if (u0 == 0) {
				foreach(Touch t in Input.touches){
					
					if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
						Ray R1 = GUICam.ScreenPointToRay (new Vector3 (t.position.x, t.position.y, -100));
						RaycastHit H;
						// On a miss H.collider is null, so a touch over empty space leaves button
						// as it was.
						Physics.Raycast (R1, out H);
						if (H.collider != null) {
							button = H.collider.name;
							if (Click == 0) {
								Click = 1;
							}
						}

					} else {
						// This branch runs only while an ended or canceled touch is listed, so
						// with no touches at all, button and butt keep their values.
						if(Click == 1){
							butt = 1;
							Click = 0;
						} else {
							button = null;
							butt = 0;
						}
					}
				}

			}
		} else {
			if (u0 == 0) {
				if (Input.GetMouseButton(0)) {
					Ray R1 = GUICam.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -100));
					RaycastHit H;
					Physics.Raycast (R1, out H);
					if (H.collider != null) {
						x = H.point.x;
						y = H.point.y;
						x1 = H.collider.transform.position.x;
						y1 = H.collider.transform.position.y;
						button = H.collider.name;
						if (Click == 0) {
							Click = 1;
						}
					}

				} else {
					// The first frame after a release reports butt 1 with button still set; the
					// next frame clears both.
					if(Click == 1){
						butt = 1;
						Click = 0;
					} else {
						button = null;
						butt = 0;
					}
				}

			} else {
				Ray R1 = GUICam.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -100));
				RaycastHit H;
				Physics.Raycast (R1, out H);
				// H is not checked here, so a miss leaves x and y at the default hit point of
				// zero.
				x = H.point.x;
				y = H.point.y;
			}
		}
	}
}
