/*
 * Shows level-select progress from the saved "LS" index: Start numbers and unlocks each level up
 * to that index, and GetLockLevel returns true for any index at or below it.
 */
using UnityEngine;

public class LevelContainer : MonoBehaviour {

	public TextMesh[] textLevels;
	public Sprite spriteUnLock;
	public GameObject[] buttonbuy;
	void Start () {
		StartC();
	}

	public void StartC() {
		int lastOpenLevelIndex = PlayerPrefs.GetInt("LS",0);

		for (int i=0;i<=lastOpenLevelIndex;i++){
			textLevels[i].text = (i+1).ToString();
			textLevels[i].transform.parent.GetComponent<SpriteRenderer>().sprite=spriteUnLock;
			buttonbuy[i].SetActive(false);
		}
		// Shows the buy button only for the first level past the saved index.
		buttonbuy[lastOpenLevelIndex+1].SetActive(true);
	}

	public bool GetLockLevel(int i){
		Debug.Log("Тыкнули:"+i);
		Debug.Log("Статус:"+PlayerPrefs.GetInt("LS",0));
		if (i>PlayerPrefs.GetInt("LS",0)){return false;}
		else {return true;}
	}
}
