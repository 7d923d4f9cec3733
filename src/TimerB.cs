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
            // Resetting to 0 drops the fraction over 1 s, so the clock runs slightly slow.
            if (t > 1)
            {
                t = 0;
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
