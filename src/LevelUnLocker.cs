/*
 * Saves level progress under "LS" and returns to the Menu3 scene. LevelUnLock raises the saved
 * index to at least 2 in Game1 or Game2 and starts a frame counter, and Update loads Menu3 when
 * the counter reaches 120.
 */
using UnityEngine;
using System.Collections;

public class LevelUnLocker : MonoBehaviour {

	int timer;
	bool startTimer;
	
	string loadLevelNext=string.Empty;
	
	public void LevelUnLock(){
		string cLevel=Application.loadedLevelName;
		// A missing key reads as 0.
		int lastOpenLevelIndex=PlayerPrefs.GetInt("LS");
		// Game1 and Game2 raise LS to 2; a higher saved value stays.
		if (cLevel=="Game1" && lastOpenLevelIndex<2){lastOpenLevelIndex=2;}
		if (cLevel=="Game2" && lastOpenLevelIndex<2){lastOpenLevelIndex=2;}		
		PlayerPrefs.SetInt("LS",lastOpenLevelIndex);
		startTimer=true;
	}
	
	IEnumerator NextLevel() {
		yield return new WaitForSeconds(3);
		Application.LoadLevel("Menu3");
	}
	void  Update () {
		if (startTimer){timer++;}
		// The counter counts frames, not seconds, so at 60 fps this is about two seconds;
		// timeScale is reset to 1 first because it carries over into the loaded scene.
		if (timer>=120){
			
			Time.timeScale=1;
			Application.LoadLevel("Menu3");
		}
	}
	
}
