using UnityEngine;

public class TimerB : MonoBehaviour {
    UnityEngine.UI.Text txt;
    float t;
    public int s;
    void Awake()
    {
        txt = GetComponent<UnityEngine.UI.Text>();
    }
    float adstimer;

	// Update is called once per frame
	void Update () {
        // The timer only counts at normal speed, so pauses and slow-motion do not add time.
        if (Time.timeScale == 1)
        {
            t += Time.deltaTime;
            adstimer += Time.deltaTime;
            
            if (FinderForPlayer.Instance.isSurvival)
            {
               if (adstimer>220)
               {
                   adstimer = 0;
                   // In survival mode an ad is shown about every 220 seconds of play.
                   GBNHZshow.Instance.ShowNow();
               }
            }
            // Taking off one second keeps the fraction over it, so the clock keeps real time.
            if (t > 1)
            {
                t -= 1;
                s++;


                // Pads the seconds: 65 s shows "1:05".
                if (s % 60 < 10)
                {
                    txt.text = (s / 60).ToString()+":0" + (s % 60).ToString(); 
                }
                else
                {
                    txt.text = (s / 60).ToString() + ":" +(s%60).ToString();     
                }
            }

        }
    }
}
