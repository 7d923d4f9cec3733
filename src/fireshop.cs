/*
 * Upgrade shop for three stats. Levels live in PlayerPrefs keys lvl0 to lvl2, default 1, and are
 * shown on the sliders. buy deducts level times spent from the saved score, raises the level and
 * saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class fireshop : MonoBehaviour
{

	public Slider[] sliders;

	public int spent;
	public int[] lvl;

	public Text[] spentT;
	public Text score;

	public GameObject Loading;

    void Start()
	{
		lvl = new int[3];
		for (int i = 0; i < lvl.Length; i++)
		{
			lvl[i] = PlayerPrefs.GetInt("lvl" + i, 1);
		}
		for (int i = 0; i < lvl.Length; i++)
		{
			sliders[i].value = lvl[i];
		}
		UpdateScore();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void buy(int i) //покупает улучшения 
	{
		// The check is strict: with spent 100 and level 2 the cost is 200, so a score of exactly
		// 200 is refused.
		if(PlayerPrefs.GetInt("score", 0) > (lvl[i] * spent))
		{
			PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - (lvl[i] * spent));
			lvl[i]++;
			sliders[i].value = lvl[i];
			PlayerPrefs.SetInt("lvl" + i, lvl[i]);
			UpdateScore();
		}
	}

	void UpdateScore()
	{
		score.text = PlayerPrefs.GetInt("score", 0).ToString();
		for (int i = 0; i < spentT.Length; i++)
		{
			spentT[i].text = (lvl[i] * spent).ToString();
		}
	}

	public void resume()
	{
		Application.LoadLevel("Screen1");
	}
	
	public void loadinglevel()
	{
		Loading.SetActive(true);
		Application.LoadLevel("Level1");
	}
}
