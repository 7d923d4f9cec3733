/*
 * Shows one of two groups of objects at Awake based on the saved "MM" key: 1 or no key shows
 * gosmenu and hides gosmag, -1 does the reverse, and any other value leaves both untouched.
 * Quitting writes 1, so the next launch starts on gosmenu.
 */
using UnityEngine;

public class ShowHideMagByPPrefs : MonoBehaviour {

	public GameObject[] gosmenu;
	public GameObject[] gosmag;
	public bool showhide;
	public void SetMM(bool b)
	{
		if (b) {
			PlayerPrefs.SetInt ("MM", 1);
		} else {
			PlayerPrefs.SetInt ("MM", -1);
		}
	}
	void OnApplicationQuit()
	{
		SetMM (true);
	}
	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.HasKey ("MM")) {
			if (PlayerPrefs.GetInt ("MM") == 1) {
				foreach (GameObject go in gosmenu) {
					go.SetActive (true);
				}
				foreach (GameObject go in gosmag) {
					go.SetActive (false);
				}
			} else if (PlayerPrefs.GetInt ("MM") == -1) {
				foreach (GameObject go in gosmenu) {
					go.SetActive (false);
				}
				foreach (GameObject go in gosmag) {
					go.SetActive (true);
				}
			}
		} else {
			foreach (GameObject go in gosmenu) {
				go.SetActive (true);
			}
			foreach (GameObject go in gosmag) {
				go.SetActive (false);
			}
		}
		
	}
	
}
