using UnityEngine;
using UnityEngine.UI;

public class fader : MonoBehaviour
{
	public bool on;
	public float intensity;
	public float speed;
	public Color coloroffade;
	float t;
	Color cimg;
	// Use this for initialization
	void Awake ()
	{
		t = 0;
		cimg = GetComponent<Image>().color;
		GetComponent<Image>().color = new Color(1, 1, 1, 0);
	}
	
	/// <summary>
	/// Each call restarts the flash at alpha intensity; Update lowers t at speed per second.
	/// </summary>
	public void StartFade()
	{
		GetComponent<Image>().color = new Color(1, 1, 1, intensity);
		t = intensity;
		coloroffade = new Color(1, 1, 1, t);
		on = true;
	}


	public void StartFadeGreen()
	{
		GetComponent<Image>().color = new Color(1, 1, 1, intensity);
		t = intensity;
		coloroffade = new Color(0, 0.85f, 0, t);
		on = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if(on)
		{
			t -= Time.deltaTime * speed;
			// The colour keeps coloroffade's tint while its alpha follows t down to 0.
			GetComponent<Image>().color = new Color(coloroffade.r, coloroffade.g, coloroffade.b, t);
			if(t < 0)
			{
				t = 0;
				GetComponent<Image>().color = new Color(1, 1, 1, 0);
				on = false;
			}
		}
	}
}
