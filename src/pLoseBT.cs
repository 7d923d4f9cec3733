/*
 * On enable, unless scores is set, saves the live car's gold to SCORES and fills the best-time and
 * your-time texts from TimerB's s, formatted as minutes:seconds with a zero pad when seconds are
 * under 10. A win adds 250 gold and, on the first recorded run, stores s as BTIME; later wins keep
 * the larger of BTIME and s. A loss also keeps the larger value, then clears both texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class pLoseBT : MonoBehaviour {

	public Text txtBT,txtYT;
	public bool scores;
	public bool islose;
	void OnEnable () 
	{
		if (!scores) {
			
			if (!islose) {
				// The saved SCORES becomes the live car's gold, with the car found by name as
				// "PlayerCar" plus the CurrentCar index, and the win adds 250 to it.
				PlayerPrefs.SetInt ("SCORES", GameObject.Find ("PlayerCar" + PlayerPrefs.GetInt ("CurrentCar").ToString ()).GetComponent < pPlayer > ().scores);
				PlayerPrefs.SetInt ("SCORES", PlayerPrefs.GetInt ("SCORES") + 250);
				// First win: txtBT is left empty and the single time goes in txtYT, labelled as
				// best.
				if (!PlayerPrefs.HasKey ("BTIME")) {
					txtBT.text = string.Empty;
					PlayerPrefs.SetInt ("BTIME", GameObject.Find ("TimerB").GetComponent<TimerB> ().s);
					// Example: s = 125 gives 125 / 60 = 2 and 125 % 60 = 5, which is under 10, so
					// the text reads 2:05.
					if (GameObject.Find ("TimerB").GetComponent<TimerB> ().s%60 <10) {
						txtYT.text = "BEST TIME: " + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s / 60) + ":" + "0" + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s % 60);
					} else {
						txtYT.text = "BEST TIME: " + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s / 60) + ":" + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s % 60);
					}
				} else {
					if (PlayerPrefs.GetInt ("BTIME") < GameObject.Find ("TimerB").GetComponent<TimerB> ().s)
						PlayerPrefs.SetInt ("BTIME", GameObject.Find ("TimerB").GetComponent<TimerB> ().s);
					if (PlayerPrefs.GetInt ("BTIME") % 60 < 10) {
						txtBT.text = "BEST TIME: " + (PlayerPrefs.GetInt ("BTIME") / 60) + ":" + "0" + (PlayerPrefs.GetInt ("BTIME") % 60);
					} else {
						txtBT.text = "BEST TIME: " + (PlayerPrefs.GetInt ("BTIME") / 60) + ":" + (PlayerPrefs.GetInt ("BTIME") % 60);
					}
					if (GameObject.Find ("TimerB").GetComponent<TimerB> ().s%60 <10) {
						txtYT.text = "YOUR TIME: " + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s / 60) + ":" + "0" + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s % 60);
					} else {
						txtYT.text = "YOUR TIME: " + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s / 60) + ":" + (GameObject.Find ("TimerB").GetComponent<TimerB> ().s % 60);
					}
				}
			} else {
				PlayerPrefs.SetInt("SCORES",GameObject.Find("PlayerCar"+PlayerPrefs.GetInt("CurrentCar").ToString()).GetComponent<pPlayer>().scores);
				if (!PlayerPrefs.HasKey ("BTIME")) {
					txtBT.text = string.Empty;
					txtYT.text = string.Empty;
				} else {
					if (PlayerPrefs.GetInt ("BTIME") < GameObject.Find ("TimerB").GetComponent<TimerB> ().s)
						PlayerPrefs.SetInt ("BTIME", GameObject.Find ("TimerB").GetComponent<TimerB> ().s);
					// These texts are cleared again below, so a loss shows no times whether or not
					// BTIME exists.
					if (PlayerPrefs.GetInt ("BTIME") % 60 < 10) {
						txtBT.text = (PlayerPrefs.GetInt ("BTIME") / 60) + ":" + "0" + (PlayerPrefs.GetInt ("BTIME") % 60);
					} else {
						txtBT.text = (PlayerPrefs.GetInt("BTIME")/60) + ":" + (PlayerPrefs.GetInt ("BTIME") % 60);
					}
					txtYT.text = string.Empty;

					txtBT.text = string.Empty;
					txtYT.text = string.Empty;
				}
			}
		}
	}


}
