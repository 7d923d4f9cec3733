/*
 * Calls UI.ButtonPick on GUICam with 0 in Update and 1 in LateUpdate. When UI.button is "play" and
 * UI.butt is 1, it shows loading, plays the click sound and loads Screen3.
 */
using UnityEngine;

public class Screen1 : MonoBehaviour {

    public AudioClip Butt;

    public ScreenFader screenFader;

    public Camera GUICam;

    public GameObject loading;

    bool play;

    void Start()
    {
    }

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    // Update is called once per frame
    void Update ()
    {
        UI.ButtonPick(GUICam, 0);
        if (UI.button == "play" && UI.butt == 1)
        {
            loading.SetActive(true);
            GetComponent<AudioSource>().PlayOneShot(Butt);
            // Clearing both values keeps the same press from triggering this branch again on a
            // later Update.
            UI.button = null;
            UI.butt = 0;
            play = true;
            Application.LoadLevel("Screen3");
        }	
	}
}
