/*
 * Runs the player's side of a level. It loads money from PlayerPrefs, tracks mission progress
 * (kills, timer, distance to a target, destroyed objects) and drives the HUD texts for score,
 * health, ammo and mission status. Update checks missions every fifth frame while isActive is set,
 * and refreshes the HUD every twentieth frame either way. A finished kills or timer mission pays
 * 1000, clears its flag, resets Control and removes all bots. Reaching the target or the
 * destruction goal ends the level through Win. Win and Lose both set Time.timeScale to 0 and save
 * money under the per-location Score key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Gates the mission checks in Update and is read by Player.Update before it calls Death.
	/// Death, Win and Lose clear it, so the end of a level is handled once.
	/// </summary>
	public bool isActive;

	public int money;


	/// <summary>
	/// Each missionFlag_ bool switches a mission type on. The matching Need field is its goal, and
	/// mission_Kills, ObjectDestruction, mission_Distance or mission_Timer is its progress.
	/// </summary>
	public bool missionFlag_Kills;
	public int missionFlag_KillsNeed;
	public bool missionFlag_ObjectDestruction;
	public int missionFlag_ObjectDestructionNeed;
	/// <summary>
	/// Survival mode shows kills and a stored best score instead of a goal. It saves a new best on
	/// each HUD refresh and on Lose.
	/// </summary>
	public bool survive;
	public bool missionFlag_Distance;
	public bool missionFlag_Timer;

	public int mission_Kills;
	public int ObjectDestruction;
	public float mission_Distance;
	/// <summary>
	/// Counted down by frame time in Update while active; UpdateMissionGUI shows it as minutes and
	/// seconds.
	/// </summary>
	public float mission_Timer;
	public float boss_kill;
	public Vector3 mission_Target;
	
	/// <summary>
	/// One ammo text per weapon slot, indexed like wc.weapons; the HUD code reads entries 0 to 6.
	/// </summary>
	public Text[] wtxt;
	public Text weapontxt;
	public Image weaponimage;
	public Sprite[] weaponImass;
	public Text score1;
	public Text score2;
	public Text health1;
	public Text health2;
	public Text Time1;
	public Text Time2;
	public Text Kills1;
	public Text Kills2;
	public Text Destroy1;
	public Text Destroy2;
	public Text targetText;
	public Player player;
	public GameObject hpbar;
	/// <summary>
	/// Full health used to scale hpbar; Start sets it to 2000, the same value Player.Start gives
	/// the player.
	/// </summary>
	public float starthp;
	private WeaponController wc;
	private GameController cc;
	
	void Awake () {
		this.isActive=true;
		
		wc=GetComponent<WeaponController>();
		
		// Money is stored per location under Score followed by the location number; 500 is the
		// starting amount otherwise.
		int currentLocation=PlayerPrefs.GetInt("Location");
		if(PlayerPrefs.HasKey("Score"))
			this.money=PlayerPrefs.GetInt("Score"+currentLocation.ToString());
		else
			this.money=500;
		// Fills the ammo texts after a 0.25 second delay, not in this call.
		StartCoroutine("UpdateWGUIALL");
		
		this.cc=GameObject.FindObjectOfType<GameController>();
		UpdateScore();
		wc.ChangeWeaponTo(0);
		
		// Gives the first weapon at least one spare magazine at level start.
		if(wc.weapons[0].bulletsMag<1)
			wc.weapons[0].bulletsMag++;
	}

	void Start(){
		starthp=2000f;
	}


	/// <summary>
	/// Shows only the texts of enabled mission types. Survival mode forces the kill and time texts
	/// on, and the time text then carries the best score.
	/// </summary>
	public void UpdMissionGUI(){
		Time1.enabled=missionFlag_Timer;
		Time2.enabled=missionFlag_Timer;
		Kills1.enabled=missionFlag_Kills;
		Kills2.enabled=missionFlag_Kills;
		Destroy1.enabled=missionFlag_ObjectDestruction;
		Destroy2.enabled=missionFlag_ObjectDestruction;
		if (survive==true) {
			Kills1.enabled = true;
			Kills2.enabled = true;
			Time1.enabled = true;
			Time2.enabled = true;
			Time1.resizeTextForBestFit=true;
			Time2.resizeTextForBestFit=true;
		}
	}
	
	public void UpdateScore(){
		this.score1.text="$ "+this.money.ToString();
		this.score2.text="$ "+this.money.ToString();
	}
	
	public void UpdateHealth(){
		// Health is shown divided by 20, so the player's 2000 reads as 100.
		this.health1.text="Health: "+(player.health/20).ToString();
		this.health2.text="Health: "+(player.health/20).ToString();
		// The bar's x scale is the health fraction, so 1000 of 2000 gives 0.5.
		float st = player.health / starthp;
		hpbar.transform.localScale = new Vector3(st, hpbar.transform.localScale.y, hpbar.transform.localScale.z);
	}
	
	IEnumerator UpdateWGUIALL(){
		yield return new WaitForSeconds(0.25f);
		
		// Each text reads the rounds in the magazine over the spare rounds, which are spare
		// magazines times magazine size: 12 loaded with 3 magazines of 30 shows 12/90.
		this.wtxt[0].text=wc.weapons[0].bulletsInMag.ToString()+"/"+(wc.weapons[0].bulletsMag*wc.weapons[0].bulletsMagSize).ToString();
		this.wtxt[1].text=wc.weapons[1].bulletsInMag.ToString()+"/"+(wc.weapons[1].bulletsMag*wc.weapons[1].bulletsMagSize).ToString();
		this.wtxt[2].text=wc.weapons[2].bulletsInMag.ToString()+"/"+(wc.weapons[2].bulletsMag*wc.weapons[2].bulletsMagSize).ToString();
		this.wtxt[3].text=wc.weapons[3].bulletsInMag.ToString()+"/"+(wc.weapons[3].bulletsMag*wc.weapons[3].bulletsMagSize).ToString();
		this.wtxt[4].text=wc.weapons[4].bulletsInMag.ToString()+"/"+(wc.weapons[4].bulletsMag*wc.weapons[4].bulletsMagSize).ToString();
		this.wtxt[5].text=wc.weapons[5].bulletsInMag.ToString()+"/"+(wc.weapons[5].bulletsMag*wc.weapons[5].bulletsMagSize).ToString();
		this.wtxt[6].text=wc.weapons[6].bulletsInMag.ToString()+"/"+(wc.weapons[6].bulletsMag*wc.weapons[6].bulletsMagSize).ToString();
	}
	
	public void UpdateWGUI(){
		this.wtxt[0].text=wc.weapons[0].bulletsInMag.ToString()+"/"+(wc.weapons[0].bulletsMag*wc.weapons[0].bulletsMagSize).ToString();
		this.wtxt[1].text=wc.weapons[1].bulletsInMag.ToString()+"/"+(wc.weapons[1].bulletsMag*wc.weapons[1].bulletsMagSize).ToString();
		this.wtxt[2].text=wc.weapons[2].bulletsInMag.ToString()+"/"+(wc.weapons[2].bulletsMag*wc.weapons[2].bulletsMagSize).ToString();
		this.wtxt[3].text=wc.weapons[3].bulletsInMag.ToString()+"/"+(wc.weapons[3].bulletsMag*wc.weapons[3].bulletsMagSize).ToString();
		this.wtxt[4].text=wc.weapons[4].bulletsInMag.ToString()+"/"+(wc.weapons[4].bulletsMag*wc.weapons[4].bulletsMagSize).ToString();
		this.wtxt[5].text=wc.weapons[5].bulletsInMag.ToString()+"/"+(wc.weapons[5].bulletsMag*wc.weapons[5].bulletsMagSize).ToString();
		this.wtxt[6].text=wc.weapons[6].bulletsInMag.ToString()+"/"+(wc.weapons[6].bulletsMag*wc.weapons[6].bulletsMagSize).ToString();
	
		this.wtxt[wc.currentWeaponId].text=wc.weapons[wc.currentWeaponId].bulletsInMag.ToString()+"/"+(wc.weapons[wc.currentWeaponId].bulletsMag*wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
	}

	/// <summary>
	/// Shows the selected weapon's ammo in the main weapon text and picks its icon by the same
	/// index, so weaponImass must follow the order of wc.weapons.
	/// </summary>
	public void UpdateWeaponGUI() {
		this.weapontxt.text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString()+"/"+(wc.weapons[wc.currentWeaponId].bulletsMag*wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
		this.weaponimage.sprite = weaponImass[wc.currentWeaponId];
	}

	void Update () {

			if(isActive){

				mission_Timer-=Time.deltaTime;
				
				// Mission checks run only on every fifth frame.
				if(Time.frameCount%5==0){
				
					if(missionFlag_Distance){
						mission_Distance=Vector3.Distance(transform.position, mission_Target);
						
						// Coming within 2 units of mission_Target wins the level.
						if(mission_Distance<=2){
							StopAll();
							Win();
						}
					}
					if(missionFlag_Kills){
						if(mission_Kills>=missionFlag_KillsNeed){
							money+=1000;
							UpdateScore();
							// Clearing the flag makes this reward pay out once.
							missionFlag_Kills=false;
							FindObjectOfType<missioncontroller> ().ShowAll ();
							FindObjectOfType<Control>().mission=false;
							FindObjectOfType<Control>().status=0;
							FindObjectOfType<Control>().aggression=0;
								Kills1.enabled=missionFlag_Kills;
								Kills2.enabled=missionFlag_Kills;
								UpdateMissionGUI();

							// Every bot in the scene is destroyed once the mission ends.
							BotController[] bots=FindObjectsOfType<BotController>();
							foreach(BotController b in bots){
								Destroy(b.gameObject);
							}
						}
					}

					if(missionFlag_Timer){	
						if(mission_Timer<=0){
							// The timer is clamped at zero so the display does not show negative
							// time.
							mission_Timer=0;
							money+=1000;
							UpdateScore();
							missionFlag_Timer=false;
							Time1.enabled=missionFlag_Timer;
							Time2.enabled=missionFlag_Timer;
							UpdateMissionGUI();
							FindObjectOfType<missioncontroller> ().ShowAll ();
							FindObjectOfType<Control>().mission=false;
							FindObjectOfType<Control>().status=0;
							FindObjectOfType<Control>().aggression=0;
							BotController[] bots=FindObjectsOfType<BotController>();
							foreach(BotController b in bots){
								Destroy(b.gameObject);
							}
						}
	
					}
					
					if(missionFlag_ObjectDestruction){
						if(ObjectDestruction>=missionFlag_ObjectDestructionNeed){
							StopAll();
							Win();
						}
					}
				}
			}
			
				// The HUD refresh runs every twentieth frame, also after the level ends, so the
				// final values stay on screen.
				if(Time.frameCount%20==0){
				UpdateWGUI();
				UpdateHealth();
				UpdateMissionGUI();
				UpdateWeaponGUI ();
			}

	}
		/// <summary>
		/// Writes the mission texts. Each block runs only for its enabled mission type, so texts of
		/// disabled types keep their last value.
		/// </summary>
		public void UpdateMissionGUI(){

		if(missionFlag_Kills){
			string killsCurrent=(mission_Kills).ToString()+"/"+missionFlag_KillsNeed;
			Kills1.text="Kills: "+killsCurrent;
			Kills2.text="Kills: "+killsCurrent;
		}
		if (survive == true) {
			string killsCurrent=(mission_Kills).ToString();
			Kills1.text="Kills: "+killsCurrent;
			Kills2.text="Kills: "+killsCurrent;
			string Bestscore = (PlayerPrefs.GetInt ("maxkill", 0)).ToString ();
			Time1.text="Best Score: "+Bestscore;
			Time2.text="Best Score: "+Bestscore;
			// The best kill count is kept in PlayerPrefs under maxkill and is raised only when it
			// is beaten.
			if (PlayerPrefs.GetInt ("maxkill", 0) < mission_Kills) {
					PlayerPrefs.SetInt ("maxkill", mission_Kills);
				Debug.Log (PlayerPrefs.GetInt ("maxkill", 0));

			}
		}

		if(missionFlag_Timer){
			string timeCurrent="";
			// Pads seconds to two digits: 125.7 seconds gives 2 and 5, shown as 2:05.
			if((int)mission_Timer%60<10)
				timeCurrent=((int)mission_Timer/60).ToString()+":0"+((int)mission_Timer%60).ToString();
			else
				timeCurrent=((int)mission_Timer/60).ToString()+":"+((int)mission_Timer%60).ToString();
			
			Time1.text="Time: "+timeCurrent;
			Time2.text="Time: "+timeCurrent;
		}

		if(missionFlag_ObjectDestruction){
			string destroyCurrent=ObjectDestruction.ToString()+"/"+missionFlag_ObjectDestructionNeed.ToString();
			
			Destroy1.text="Destroyed: "+destroyCurrent;
			Destroy2.text="Destroyed: "+destroyCurrent;
		}
	}
	
	

	public void Death()
	{
		this.isActive=false;
		
		Debug.LogWarning("YOU DIE!");
		GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
		
		// Dying costs 300, floored at zero, so 200 money becomes 0.
		this.money-=300;
		if(this.money<0)
			this.money=0;
		
		
		UpdateScore();

		StopAll();
		// SendMessage reaches every component on this object that has a StopController method.
		SendMessage("StopController");
		
		Lose();
	}

	public void HideGameGUI(){
		GameObject.Find ("Game").SetActive (false);
	}
	
	public void Win()
	{
		this.isActive=false;
		
		Debug.LogWarning("YOU WIN!");
		
		GameObject.Find("GameController").GetComponent<GameController>().ScreenWin.SetActive(true);
		GameObject.Find("GameController").GetComponent<GameController>().HideJOY();

		Time.timeScale=0;
		int currentLocation=PlayerPrefs.GetInt("Location");
		int levelEnded=PlayerPrefs.GetInt("LevelEnded"+currentLocation);
		int levelCurrent=PlayerPrefs.GetInt("LevelCurrent"+currentLocation);
		
		// Unlocks the next level only when the level just won is the furthest one reached. With
		// LevelEnded 3, winning level 3 stores 4, while replaying level 1 changes nothing.
		if(levelCurrent>=levelEnded)
		{
			PlayerPrefs.SetInt("LevelEnded"+currentLocation,levelEnded+1);
		}
		
		PlayerPrefs.SetInt("Score"+currentLocation,this.money);
		SendMessage("StopController");
	}
	
	public void Lose()
	{
		// In survival mode the best kill count is saved before the losing screen is shown.
		if(survive==true){
			
			if (PlayerPrefs.GetInt ("maxkill", 0) < mission_Kills) {
				PlayerPrefs.SetInt ("maxkill", mission_Kills);
			}
		}
		this.isActive=false;
	
		Debug.LogWarning("YOU LOSE!");

		GameObject.Find("GameController").GetComponent<GameController>().ScreenLose.SetActive(true);
		GameObject.Find("GameController").GetComponent<GameController>().HideJOY();

		Time.timeScale=0;
		int currentLocation=PlayerPrefs.GetInt("Location");
		PlayerPrefs.SetInt("Score"+currentLocation,this.money);

		SendMessage("StopController");
		StartCoroutine("Mission");
		// Hands over to GameController.Replay, using the reference cached in Awake.
		cc.Replay();
	}

	IEnumerator Mission(){
		yield return new WaitForSeconds(3f);
	}
	
	public void StopAll(){
	}
	
	public void StartAll(){
	}
}
