/*
 * Upgrade button for one train stat: type 1 is the engine, type 2 the brakes. Each is stored as a
 * level from 0 to 100 in PlayerPrefs and paid for from the score key. Each Buy costs 100 or 200
 * and adds 10 levels, capped at 100; other types do nothing. Update dims the button and sets the
 * indicator's width to the level fraction, so 40 gives 0.4.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopPanel : MonoBehaviour {
	public Image indicator;
	public int type;
	public int ind;
	public GameObject btnBuy;
	public GameObject TextS;
	void Awake () {
		GameObject.Find ("TextScore").GetComponent<Text>().text = "$"+PlayerPrefs.GetInt ("score");
		if (type == 1) {
			ind = PlayerPrefs.GetInt("TrainEngine");
		} else if (type == 2) {
			ind = PlayerPrefs.GetInt("TrainBrakes");
		}
	}

	public void Buy() {
		if (type == 1) {
			if(ind<100)
			if(PlayerPrefs.GetInt ("score")>=100){
				int score = PlayerPrefs.GetInt ("score");
				score = score - 100;
				PlayerPrefs.SetInt("score",score);
				ind=ind+10;
				// Caps a level such as 95 at 100.
				if(ind>100)
					ind=100;
				PlayerPrefs.SetInt("TrainEngine",ind);

				GameObject.Find("TextScore").GetComponent<Text>().text = "$"+PlayerPrefs.GetInt ("score");

			}
		}else if(type == 2){
			if(ind<100)
				if(PlayerPrefs.GetInt ("score")>=200){
					int score = PlayerPrefs.GetInt ("score");
					score = score - 200;
					PlayerPrefs.SetInt("score",score);
					ind=ind+10;
					if(ind>100)
						ind=100;
					PlayerPrefs.SetInt("TrainBrakes",ind);

					GameObject.Find("TextScore").GetComponent<Text>().text = "$"+PlayerPrefs.GetInt ("score");
			}
		}
	}
	void Update () {
		// The button dims at level 100 or when score is under the price: 100, or 200 for brakes.
		if (ind >= 100 || PlayerPrefs.GetInt ("score") < (type == 2 ? 200 : 100)) {
			btnBuy.GetComponent<Image> ().color = new Color(1,1,1,0.333f);
		} else {
			btnBuy.GetComponent<Image> ().color = new Color(1,1,1,1);
		}
		indicator.transform.localScale = new Vector3 (((float)(ind)/100), 1, 1);
	}
}
