using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Badge of one running booster: its icon and the whole seconds left. It removes itself when the
/// time is over.
/// </summary>
public class BoosterUI : MonoBehaviour {

	public Image icon;
	public Sprite[] icons;
	public Text timeText;
	float timeLeft;

	public void SetImage(int i) {
		icon.sprite = icons[i];
	}

	public void SetTime(float t) {
		timeLeft = t;
		timeText.text = ((int)timeLeft).ToString();
	}

	void Update () {
		timeLeft -= Time.deltaTime;
		timeText.text = ((int)timeLeft).ToString();
		if (timeLeft <= 0)
			Destroy(gameObject);
	}
}
