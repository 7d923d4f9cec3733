/*
 * Car selection screen. Start swaps the gameplay music object for a single intro music object.
 * FixedUpdate keeps only car[i_car] active. Update sets the arrow, play and lock objects from
 * i_car. The next and back buttons move i_car. Play starts the fader, and the level loads once the
 * fader reports InEnd.
 */
using UnityEngine;

public class Screen2 : MonoBehaviour {

    public AudioClip Butt;

    public ScreenFader screenFader;

    public Camera GUICam;

    public GameObject[] car;

    public int i_car;
    public GameObject next;
    public GameObject back;
    float rot;
    public GameObject play;
    public GameObject car_lock;

	// Use this for initialization
	void Start () {
        rot = 90f;
      GameObject music = GameObject.Find("Music_play");
      if (music != null)
      {
          Destroy(music);
      }
      music = GameObject.Find("Music_intro");
     if (music == null)
     {
         // The prefab is loaded from Resources, and naming the instance lets the Find above see it
         // next time, so returning to this scene does not create a second copy.
         music = (GameObject)Instantiate(Resources.Load("Music_intro", typeof(GameObject)));
         music.transform.position = Vector3.zero;
         music.name = "Music_intro";
     }
	}

    void LateUpdate()
    {
        UI.ButtonPick(GUICam, 1);
    }

    void FixedUpdate()
    {
        for (var j = 0; j < car.Length; j++)
        {
            if (j == i_car)
            {
                // Only the selected car is activated, and only when it is inactive; every other
                // car is deactivated on each fixed step.
                if ((car[j].activeSelf == false))
                {
                    car[j].SetActive(true);
                }
            }
            else
            {
                car[j].SetActive(false);
            }
        }
    }
	// Update is called once per frame
	void Update () 
    {
        UI.ButtonPick(GUICam,0);
        // Back is hidden at the first car and next at the last one.
        if (i_car == 0)
        {
            if (back.activeSelf)
            {
                back.SetActive(false);
            }
        }
        else
        {
            if (!back.activeSelf)
            {
                back.SetActive(true);
            }
        }

        if (i_car == car.Length - 1)
        {
            if (next.activeSelf)
            {
                next.SetActive(false);
            }
        }
        else
        {
            if (!next.activeSelf)
            {
                next.SetActive(true);
            }
        }

        // Only car 0 can be played. With three cars, index 0 shows play and hides the lock, while
        // index 2 hides play, shows the lock and hides next.
        if (i_car > 0)
        {
            if (play.activeSelf)
            {
                play.SetActive(false);
            }
            if (!car_lock.activeSelf)
            {
                car_lock.SetActive(true);
            }
        }
        else
        {
            if (!play.activeSelf)
            {
                play.SetActive(true);
            }
            if (car_lock.activeSelf)
            {
                car_lock.SetActive(false);
            }
        }

        if (UI.button == "Play" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            // Nothing loads here. Setting the fader to In starts the fade, and the check at the
            // end of Update loads Level1 once the fader reaches InEnd.
            screenFader.fadeState = ScreenFader.FadeState.In;
        }

        if (UI.button == "next" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            i_car++;
        }

        if (UI.button == "back" && UI.butt == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            i_car--;
        }

        if (screenFader.fadeState == ScreenFader.FadeState.InEnd)
        { 
            Application.LoadLevel("Level1");
        }
	}
}
