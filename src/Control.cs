/*
 * Runs a timed fire-fighting round. Start puts the player in the car, switches on one random fire,
 * and loads upgrade levels, score and the tutorial setting from PlayerPrefs. Each frame, Update
 * counts the timer down, blinks the migalka pair and fades the score popup. When lvlprogress drops
 * to zero, it raises the level and lights more fires through newmiss. Other scripts report rewards
 * and penalties through UpdateScore, and Damage_car reads Pause, end_menu and life_bar here.
 * Tutorial panels, pause, camera, radio and car-exit buttons all share the Pause flag and the
 * global Time.timeScale with Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Control : MonoBehaviour
{
    public AudioClip Butt;
    public Camera GUICam;
    public string name_car;
    public int cam;
    public GameObject camera;
    public GameObject[] View;
    public GameObject Player;
    public GameObject player_detected;
    public Transform car_transform;
    public GameObject car_body;
    public GameObject car_salon;
    public GameObject player_mesh;
    public GameObject end_menu;
    public GameObject pause_menu;
    public bool Pause;
    public bool Quit;
    public bool Replay;
    public ScreenFader screenFader;

    public float Add_accel = 0.1f;

    private bool move;
    private Vector2 xy_move_gui;
    public GameObject joystick;
    public Vector2 xy_move;
    public float accel;
    public bool brake;
    public GameObject by_auto_btn;
    public GameObject by_shoot_btn;
    public GameObject move_btn;
    public GameObject kppD_btn;
    public GameObject kppR_btn;
    public GameObject ugon;
    public GameObject life_bar;
    public int botnum;
    public bool mission;
    public GameController cc;

    public AudioClip[] radio;
    public int i_radio;
    public AudioSource radio_source;

    private bool start;
    float _t;
    /// <summary>
    /// Escalation level read by UpdateS. Values 1 to 5 each pick a bot spawn delay and cap, and 0
    /// spawns nothing.
    /// </summary>
    public int status;
    public int aggression;
    public int multiple;

    bool radiob;
    public Cam my_camera;

    bool missOn;

    //миссия
    public float time;
    /// <summary>
    /// Filled in StartMiss with every firebar in the scene. A fire is switched on or off through
    /// the parent object of each entry.
    /// </summary>
    public firebar[] missions;
    public GameObject currmiss;
    public float diff;
    public float diffcoaf;
    public float waterbar;
    public float waterbarcurrent;
    public float power;
    public float enginespeed;
    /// <summary>
    /// Shop upgrade levels read from PlayerPrefs keys lvl0 to lvl2, each defaulting to 1. Index 0
    /// sets enginespeed, 1 sets power and 2 sets waterbar.
    /// </summary>
    private int[] lvl;
    public Text scoretext;
    public Text scoretext2;
    public Text lvltext;
    public Text firetext;
    public int score;
    public int lvlcount;
    /// <summary>
    /// Fires still to put out on the current level. Update raises the level once this reaches 0 or
    /// below.
    /// </summary>
    public int lvlprogress;
    public GameObject joy1;
    public Text timer;
    public GameObject wbar;

    public bool TUTOR;
    public bool tutorOpened;
    public GameObject _TUTOR;
    public GameObject[] Tutotial;
    public bool oneshot;

    public bool fade;
    /// <summary>
    /// Seconds the score popup stays up. The same value is used as its alpha, so the popup is
    /// opaque until the last second and then fades.
    /// </summary>
    public float timeradd;
    public Toggle tut;
    public GameObject[] migalka;
    /// <summary>
    /// Runs from 0 to just over 1 second and drives the two-state migalka blink in Update.
    /// </summary>
    public float migalkatimer;
    public GameObject misstext;

    void Start()
    {
        // Registered before StartMiss, so setting tut.isOn in loadprefs can fire ValueChangeCheck
        // and write the same tutor flag back to PlayerPrefs.
        tut.onValueChanged.AddListener(delegate { ValueChangeCheck(); });

        start = true;
        cc = FindObjectOfType<GameController>();
        i_radio = 0;
        ugon.SetActive(false);
        cam = 0;
        my_camera.target = View[0].transform;
        my_camera.Switch = true;
        camera.transform.localPosition = Vector3.zero;
        camera.transform.localEulerAngles = Vector3.zero;

        Quit = false;
        Replay = false;
        Pause = false;
        end_menu.SetActive(false);
        pause_menu.SetActive(false);

        by_auto_btn.SetActive(true);

        // start was set true just above, so this block runs on every Start. It parents
        // player_detected to the car, enables driving, hides the walking Player and aims the
        // camera at View[3] while cam stays 0.
        if (start)
        {
            Debug.LogError("Нажали");
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            move_btn.SetActive(false);
            player_detected.transform.parent = car_transform;
            car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
            player_detected.transform.localPosition = new Vector3(0f, player_detected.transform.localPosition.y, 0f);
            player_detected.transform.localEulerAngles = Vector3.zero;
            Player.SetActive(false);
            by_auto_btn.SetActive(true);

            my_camera.target = View[3].transform;
            my_camera.Switch = true;
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
            cam = 0;
            start = false;
        }
        // Runs after the seating above, so the fire setup, prefs loading and the first tutorial
        // panel happen with the player already in the car.
        StartMiss();
    }

    void ValueChangeCheck()
    {
        if (tut.isOn)
        {
            PlayerPrefs.SetInt("tutor", 1);
            TUTOR = true;
        }
        else
        {
            PlayerPrefs.SetInt("tutor", 0);
            TUTOR = false;
        }
    }

    void UpdateGUI() //обновляем при миссии мискс в игре
    {

        lvltext.text = "Level: " + lvlcount;
        // Shows fires put out against fires needed. For example, with lvlcount 7 and lvlprogress
        // 2, it needs 7/5+1 = 2 fires and shows "Fire: 0/2".
        firetext.text = "Fire: " + (lvlcount / 5 + 1 - lvlprogress) + "/" + (lvlcount / 5 + 1);
    }

    public void UpdateScore(int sc) //обновляем при миссии в игре
    {
        score += sc;
        // The score never goes below zero. For example, a score of 3 with sc -5 becomes 0, and the
        // popup reads "-5 penalty".
        if (score < 0) score = 0;
        PlayerPrefs.SetInt("score", score);
        if (sc > 0) scoretext2.text = "+" + sc.ToString();
        else if (sc < 0) scoretext2.text = sc.ToString() + " penalty";
        // Even sc 0 restarts the three-second popup, but the popup text only changes for non-zero
        // amounts.
        timeradd = 3;
        scoretext.text = "Score: " + PlayerPrefs.GetInt("score", 0).ToString();
    }

    public void OpenTutor(int i) //открываем при миссии в игре
    {
        // The joystick is hidden on every call, even when no panel opens.
        HideJOY();

        if (!tutorOpened)
        {
            if (TUTOR)
            {
                Tutotial[i].SetActive(true);
                Pause = true;
                Time.timeScale = 0f;
            }
            else
            {
                Pause = false;
                Time.timeScale = 1f;
            }
            // Both branches set tutorOpened, and only closeTutor clears it, so later calls do
            // nothing until a panel is closed.
            tutorOpened = true;
        }
    }

    public void closeTutor(int i)
    {
        Tutotial[i].SetActive(false);
        tutorOpened = false;
        // Closing panel 1 queues panel 2, and closing panels 2 to 4 queues the next one, each
        // after the five-second wait in Mission. Panels 0 and 5 queue nothing, and panel 6 turns
        // the tutorial off for later runs.
        if (i == 1)
        {
            StartCoroutine(Mission(2));
        }
        if (i >= 2 && i < 5)
        {
            StartCoroutine(Mission(i + 1));
        }
        if (i == 6)
        {
            PlayerPrefs.SetInt("tutor", 0);
            TUTOR = false;
        }
    }

    void loadprefs() //используем при миссии в игре - подсоединяемся к внешней памяти для хранения данных из SHOP
    {
        lvl = new int[3];
        for (int i = 0; i < lvl.Length; i++)
            lvl[i] = PlayerPrefs.GetInt("lvl" + i, 1);

        // With every level at its default of 1: power 5.5, waterbar 250, enginespeed 22.
        power = 5 + lvl[1] * 0.5f;
        waterbar = 200 + 50 * lvl[2];
        waterbarcurrent = waterbar;
        enginespeed = 20 + lvl[0] * 2;
        score = PlayerPrefs.GetInt("score", 0);

        //меняем характеристики при миссии в игре
        car_transform.GetComponent<RCCCarControllerV2>().maxspeed = enginespeed;

        // A missing tutor key defaults to 1, so the tutorial is on for a first run.
        if (PlayerPrefs.GetInt("tutor", 1) != 0)
        {
            TUTOR = true;
            tut.isOn = true;
        }
        else
        {
            TUTOR = false;
            tut.isOn = false;
        }

        // Passing 0 leaves the score unchanged but writes it to the score label.
        UpdateScore(0);

    }

    void StartMiss() //при миссии в игре делаем случайное включения объектов
    {
        // Every fire is switched off first, so exactly one fire is active when the round begins.
        missions = FindObjectsOfType<firebar>();
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].gameObject.transform.parent.gameObject.SetActive(false);
        }
        // With no firebar in the scene, Random.Range(0, 0) gives 0 and this index is out of range.
        currmiss = missions[Random.Range(0, missions.Length)].gameObject;
        currmiss.transform.parent.gameObject.SetActive(true);

        // Time bonus is half the distance to the fire plus 6 seconds per level, using lvlcount
        // before it is set to 1 below. For example, a fire 100 units away with lvlcount 0 adds 50
        // seconds.
        time += (Player.transform.position - currmiss.transform.position).magnitude / 2 + lvlcount * 6;
        lvlcount = 1;
        lvlprogress = 1;
        loadprefs();

        if (TUTOR)
        {
            OpenTutor(0);
        }

    }

    /// <summary>
    /// Enables lvlprogress random fires and adds time for each; a fire already burning is drawn
    /// again while the level has enough fires, so each one needed is a different fire.
    /// </summary>
    void newmiss() //при миссии в игре делаем случайное ВКЛЮЧЕНИЯ объектов на игровом поле
    {
        for (int i = 0; i < lvlprogress; i++)
        {
            do currmiss = missions[Random.Range(0, missions.Length)].gameObject;
            while (currmiss.transform.parent.gameObject.activeSelf && lvlprogress <= missions.Length);
            currmiss.transform.parent.gameObject.SetActive(true);
            // Each new fire adds its own bonus. For example, 60 units away at level 5 gives 30 +
            // 30 = 60 seconds.
            time += (Player.transform.position - currmiss.transform.position).magnitude / 2 + lvlcount * 6;
        }
    }

    IEnumerator Mission(int i) //при миссии в игре открываем информацию
    {
        // WaitForSeconds runs on scaled time, so these five seconds pass only while Time.timeScale
        // is above zero.
        yield return new WaitForSeconds(5);
        OpenTutor(i);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Pause)
        {
            // The first-level tutorial opens once the car's sideways world velocity passes 0.6.
            // oneshot keeps it from opening again.
            if (TUTOR && lvlcount == 1 && !oneshot)
            {
                if (Mathf.Abs(car_transform.GetComponent<Rigidbody>().velocity.x) > 0.6f)
                {
                    OpenTutor(1);
                    oneshot = true;
                }
            }


            if (timeradd > 0)
            {
                timeradd -= Time.deltaTime;
                // The alpha equals the seconds left, so it is clamped at 1 until the last second
                // and then fades to 0.
                scoretext2.color = new Color(1, 1, 1, timeradd);
            }
            else
            {
                scoretext2.text = null;
            }

            // Hides the mission text on any frame where frameCount mod 200 is 1, so the text stays
            // at most 200 frames.
            if (misstext.activeSelf && Time.frameCount % 200 == 1)
            {
                misstext.SetActive(false);
            }

            // Below 0.5 s shows migalka[0], between 0.5 and 1 shows migalka[1], and above 1
            // restarts the cycle. Exactly 0.5 or 1 leaves both as they were for that frame.
            if (migalkatimer < 0.5f)
            {
                migalka[0].SetActive(true);
                migalka[1].SetActive(false);
            }
            else if (migalkatimer > 0.5 && migalkatimer < 1f)
            {
                migalka[1].SetActive(true);
                migalka[0].SetActive(false);
            }
            else if (migalkatimer > 1)
            {
                migalkatimer = 0;
            }
            migalkatimer += Time.deltaTime;

            time -= Time.deltaTime;
            string t;
            // Pads seconds to two digits. For example, 75.4 shows "1:15" and 65 shows "1:05".
            if ((int)time % 60 < 10)
            {
                t = ((int)time / 60).ToString() + ":0" + ((int)time % 60).ToString();
            }
            else
            {
                t = ((int)time / 60).ToString() + ":" + ((int)time % 60).ToString();
            }
            timer.text = "Time: " + t;
            UpdateGUI();

            wbar.transform.localScale = new Vector3(waterbarcurrent / waterbar, 0.5f, 1);

            if (time > 0)
            {
                // Level-up example: lvlcount 4 becomes 5, lvlprogress becomes 5/5+1 = 2, newmiss
                // lights two fires and the score gains 200.
                if (lvlprogress <= 0)
                {
                    lvlcount++;
                    lvlprogress = lvlcount / 5 + 1;
                    newmiss();

                    UpdateScore(lvlcount * 40);
                }

            }
            else
            {
                // Running out of time freezes the game, stops car control and shows the end menu.
                // Because Pause is now set, this branch is not reached again.
                Pause = true;
                car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
                HideJOY();
                Time.timeScale = 0f;

                end_menu.SetActive(true);
            }
        }

    }

    //видимость UI
    public void HideJOY()
    {
        joy1.GetComponent<Canvas>().enabled = false;
    }
    public void ShowJOY()
    {
        joy1.GetComponent<Canvas>().enabled = true;
    }


    /// <summary>
    /// Adjusts enemy pressure from status and spawns bots through cc.MakeBot. _t counts unpaused
    /// seconds and resets on each spawn.
    /// </summary>
    void UpdateS()
    {
        if (!Pause)
        {
            _t += Time.deltaTime;
            if (!mission)
            {
                // With no bots left and status above 0, status drops by one once _t passes half
                // the spawn delay. Aggression is cleared each time.
                if (cc.botNum < 1 && botnum < 1 && status != 0)
                {
                    if (_t > cc.botAddDelay/2) status--;
                    aggression = 0;
                }
                // Aggression above multiple times status raises status by one per call, up to 5.
                if (aggression > multiple * status && status < 5)
                    status++;
            }


            // Each status sets delay and cap. For example, status 3 spawns a bot every 6 seconds
            // with at most 10, and status 4 uses 5 seconds with at most 8.
            if (status == 1)
            {
                cc.botAddDelay = 15;
                cc.botMax = 2;
                if (_t > cc.botAddDelay){
                    _t = 0;
                    cc.MakeBot();
                }
            }
            else if (status == 2)
            {
                cc.botAddDelay = 10;
                cc.botMax = 5;
                if (_t > cc.botAddDelay)
                {
                    _t = 0;
                    cc.MakeBot();
                }
            }
            else if (status == 3)
            {
                cc.botAddDelay = 6;
                cc.botMax = 10;
                if (_t > cc.botAddDelay)
                {
                    _t = 0;
                    cc.MakeBot();
                }
            }
            else if (status == 4)
            {
                cc.botAddDelay = 5;
                cc.botMax = 8;
                if (_t > cc.botAddDelay)
                {
                    _t = 0;
                    cc.MakeBot();
                }
            }
            else if (status == 5)
            {
                cc.botAddDelay = 4;
                cc.botMax = 10;
                if (_t > cc.botAddDelay)
                {
                    _t = 0;
                    cc.MakeBot();
                }
            }
        }
    }

    //кнопки
    public void button_pause()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        // Time.timeScale 0 stops physics and scaled timers, and the car controller is also
        // disabled below.
        Pause = true;
        Time.timeScale = 0f;

        pause_menu.SetActive(true);
        HideJOY();
        car_transform.GetComponent<RCCCarControllerV2>().enabled = false;

    }

    public void button_radio()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;

        // Each press toggles play or stop (play starts the clip at i_radio) and moves to the next
        // clip index, going back to 0 after the last.
        radiob = !radiob;
        if (!radiob)
        {
            radio_source.Stop();
        }
        else
        {
            radio_source.clip = radio[i_radio];
            radio_source.Play();
        }
        i_radio++;

        if (i_radio > radio.Length - 1)
        {
            i_radio = 0;
        }


    }

    public void button_cam()
    {
        // by_auto_btn is active only while the player is in the car. In the car, cam cycles 0 to 4
        // and Switch is on only for View[3].
        if (by_auto_btn.activeSelf)
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            cam++;
            if (cam >= 5)
            {
                cam = 0;
            }



            if (cam == 3)
            {
                my_camera.Switch = true;
            }
            else
            {
                my_camera.Switch = false;
            }

            my_camera.target = View[cam].transform;
            Debug.Log("VIEW" + cam);
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;


            cam++;
            // On foot, cam cycles between 5 and 6. Any other value, such as 1 right after leaving
            // a car view, jumps to 5, and Switch is on only for View[5].
            if (cam >= 7 || cam <= 4)
            {
                cam = 5;
            }


            my_camera.target = View[cam].transform;
            if (cam == 5)
            {
                my_camera.Switch = true;
            }
            else
            {
                my_camera.Switch = false;
            }


            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
        }

    }

    public void button_ugon()
    {
        if (by_auto_btn.activeSelf)
        {
            Debug.LogError("Нажали");
            car_transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
            car_transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            // The parked car gets a mass of 5000, and its velocity is cleared before and after
            // disabling the controller, so it comes to rest.
            car_transform.GetComponent<Rigidbody>().mass = 5000;
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            ShowJOY();
            move_btn.SetActive(true);

            my_camera.target = View[5].transform;
            my_camera.Switch = true;
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
            car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
            by_auto_btn.SetActive(false);
            // cam 6 makes the next camera press wrap to 5, the first on-foot view.
            cam = 6;
        }
        else
        {
            car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
            // Getting back in restores a mass of 1500 and the View[3] camera, and cam 0 restarts
            // the in-car cycle.
            car_transform.GetComponent<Rigidbody>().mass = 1500;

            Debug.LogError("Нажали");
            GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            move_btn.SetActive(false);
            HideJOY();

            car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
            by_auto_btn.SetActive(true);

            my_camera.target = View[3].transform;
            my_camera.Switch = true;
            camera.transform.localPosition = Vector3.zero;
            camera.transform.localEulerAngles = Vector3.zero;
            cam = 0;
        }

    }

    public void button_exit()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;

        Quit = true;
        // Time.timeScale is global and survives a scene load, so it is reset to 1 before loading.
        // The Quit and Replay flags stop Damage_car from exploding during the switch.
        Time.timeScale = 1f;

        screenFader.fadeState = ScreenFader.FadeState.In;
        Application.LoadLevel("Screen1");


    }

    public void button_shop()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;

        Quit = true;
        Time.timeScale = 1f;

        screenFader.fadeState = ScreenFader.FadeState.In;
        Application.LoadLevel("Screen3");
    }

    public void button_replay()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        Replay = true;
        Time.timeScale = 1f;

        screenFader.fadeState = ScreenFader.FadeState.In;
        Application.LoadLevel(Application.loadedLevelName);
    }
    public void button_kprD()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        // Only one of the D and R buttons is visible at a time, and each press shows the other.
        kppD_btn.SetActive(false);
        kppR_btn.SetActive(true);
    }
    public void button_Kprf()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        kppD_btn.SetActive(true);
        kppR_btn.SetActive(false);
    }

    public void button_play()
    {
        GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;

        Pause = false;
        Time.timeScale = 1f;

        pause_menu.SetActive(false);
        end_menu.SetActive(false);
        // Resumes from either the pause or end menu and restores car control disabled by pause or
        // time-out.
        car_transform.GetComponent<RCCCarControllerV2>().enabled = true;

    }
}
