using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade. It rests in OutEnd; set to In it darkens its Image over fadeTime seconds and
/// then reads InEnd, which Screen2 waits for before loading the level.
/// </summary>
public class ScreenFader : MonoBehaviour {

	public enum FadeState { OutEnd, In, InEnd }

	public FadeState fadeState;
	public float fadeTime = 1f;
	float alpha;

	void Update () {
		if (fadeState == FadeState.In) {
			alpha += Time.deltaTime / fadeTime;
			if (alpha >= 1f) {
				alpha = 1f;
				fadeState = FadeState.InEnd;
			}
			if (GetComponent<Image>() != null)
				GetComponent<Image>().color = new Color(0, 0, 0, alpha);
		}
	}
}
