/*
 * Runs a level: on start it reads the saved level for the current location and shows the tutorial
 * or the shop. While MakeBotArroundPlayer is set, it spawns bots on a circle around the player in
 * timed waves. A wave's size is botInWave; once kills reach it, the Nextwave panel counts down
 * time2newWave and botInWave is multiplied by botmulti. SetPause, HideJOY and ShowJOY switch time
 * scale, unit activity and the two joystick canvases together. LoadMenu and Replay save each
 * weapon's bulletsMag and the money under keys suffixed with the location before loading a scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Transform player;

    public PlayerController playerController;
    public WeaponController playerWeapons;
    public int botMax;
    public int botNum;
    /// <summary>
    /// Countdown to the next spawn attempt, refilled to botAddDelay each time it reaches zero.
    /// </summary>
    private float _t;
    public bool MakeBotArroundPlayer;
    public float botAddDelay;
    public float radius;
    public GameObject[] bot;
    public int currentLevel;
    public GameObject[] missions;
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public Text MissionInfo;
    public GameObject tutor;
    private bool tutorOpened;
    public GameObject GAME;
    public GameObject SHOP;
    public bool shopOpened;
    public GameObject joy1;
    public GameObject joy2;
    public Text miss1;
    public Text miss2;
    public GameObject miss;
    public Text missdet;
    public GameObject Nextwave;
    public GameObject Boss;
    public Text nextwavetext;
    public Control cc;
    public int waveNumber;
    public int waveMAX;
    public int botInWave;
    public int cupOfBot;
    public bool endwave;
    public float time2newWave;
    public float cupoftime;
    public int botmulti;
    public GameObject[] tutorl;
    public GameObject[] tutortarget;

    private void Start()
    {
        cc = FindObjectOfType<Control>();
        HideJOY();
        // Starting at botAddDelay holds back the first spawn by one full interval.
        if (MakeBotArroundPlayer)
            _t = botAddDelay;

        // Location falls back to 0 here, as in LoadMenu, Replay and the Shop, so a missing
        // "Location" key reads the same slot that ammo and money are saved under.
        int location = PlayerPrefs.GetInt("Location");
        currentLevel = PlayerPrefs.GetInt("LevelCurrent"+location);
        Debug.LogWarning("Loaded Level: " + currentLevel);
        LoadMission();
    }

    private void Update()
    {
        // Around the player, a wave bot is tried every botAddDelay seconds.
        if (MakeBotArroundPlayer)
        {
            _t -= Time.deltaTime;
            if (_t <= 0)
            {
                _t = botAddDelay;
                MakeBotinWave();
            }
        }
        // After a wave, the next one starts once time2newWave has counted down, with botmulti
        // times the kills to reach.
        if (endwave)
        {
            time2newWave -= Time.deltaTime;
            // Shows whole seconds left, truncated, so 4.7 displays as 4.
            nextwavetext.text = ((int)time2newWave).ToString();
            if (time2newWave <= 0)
            {
                waveNumber++;
                // For example, botInWave 10 and botmulti 2 make CanMakeBotinWave need 20 kills in
                // the next wave.
                botInWave *= botmulti;
                endwave = false;
                Nextwave.SetActive(false);
                // Refills the countdown so the next wave break lasts cupoftime again.
                time2newWave = cupoftime;
            }
        }
    }

    private IEnumerator Mission()
    {
        yield return new WaitForSeconds(3f);
        miss.SetActive(false);
    }

    public void OpenTutor()
    {
        HideJOY();
        if (!tutorOpened)
        {
            // Without a saved "tutor" key the count starts at 2, so the tutorial panel shows on
            // the first two level loads and the shop opens directly from the third on; the count
            // keeps falling below zero after that.
            int tut = (PlayerPrefs.HasKey("tutor")) ? PlayerPrefs.GetInt("tutor") : 2;

            if (tut > 0)
                tutor.SetActive(true);
            else
            {
                SetPause(true);
                StartShop();
            }
            tut--;
            PlayerPrefs.SetInt("tutor", tut);
            // Repeated LoadMission calls in one scene open the tutorial at most once and lower the
            // count only once.
            tutorOpened = true;
        }
    }

    public void CloseShop()
    {
        // The first close returns to play with the joysticks shown and sets shopOpened; any later
        // close hides the GAME object instead. Shop prefs are saved either way.
        if (shopOpened)
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
            GAME.SetActive(false);
        }
        else
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
            ShowJOY();
            shopOpened = true;
        }
    }

    private void StartShop()
    {
        HideJOY();
        GAME.SetActive(true);
        GameObject.Find("Shop").GetComponent<Shop>().Open();
        SHOP.SetActive(true);
        // SetPause(false) stops time, so the game stays frozen at timeScale 0 while the shop is
        // open.
        SetPause(false);
    }

    public void HideJOY()
    {
        joy1.GetComponent<Canvas>().enabled = false;
        joy2.GetComponent<Canvas>().enabled = false;
    }

    public void ShowJOY()
    {
        joy1.GetComponent<Canvas>().enabled = true;
        joy2.GetComponent<Canvas>().enabled = true;
    }

    public void LoadMission()
    {
        OpenTutor();
        HideJOY();
        GameObject.Find("FPSController").GetComponent<PlayerController>().UpdMissionGUI();
    }

    public void LoadMenu()
    {
        int location = PlayerPrefs.GetInt("Location");
        // Needs at least seven weapons; slots 0 to 6 are saved as "w1" to "w7" plus the location,
        // so the third weapon in location 0 goes under "w30".
        PlayerPrefs.SetInt("w1"+location, playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2"+location, playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3"+location, playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4"+location, playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5"+location, playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6"+location, playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7"+location, playerWeapons.weapons[6].bulletsMag);

		PlayerPrefs.SetInt("Score"+location.ToString(), playerController.money);

        // MenuManager.Start opens the level list only when "levels" is 1 and then resets it to 0;
        // the value 10 leads to the main menu instead.
        if(currentLevel == 10)
        	PlayerPrefs.SetInt("levels", 10);
        else
        PlayerPrefs.SetInt("levels", 1);

        Application.LoadLevel("Screen1");
        // SetPause(false) leaves timeScale at 0, so normal time is restored here.
        Time.timeScale = 1f;
    }

    public void nexttutor(int number)
    {
        // tutorl and tutortarget are indexed together, so tutortarget needs at least as many
        // entries as tutorl; only the panel at number stays active and the camera follows its
        // target.
        for (int i = 0; i < tutorl.Length; i++)
        {
            if (i == number)
            {
                tutorl[i].SetActive(true);
                cc.my_camera.target = tutortarget[i].transform;
            }
            else
                tutorl[i].SetActive(false);
        }
        // Steps past 3 end the tutorial: the shop opens and the camera moves to view 5.
        if (number > 3)
        {
            StartShop();
            cc.my_camera.target = cc.View[5].transform;
        }
    }

    public void Replay()
    {
        int location = PlayerPrefs.GetInt("Location");
        PlayerPrefs.SetInt("w1"+location, playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2"+location, playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3"+location, playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4"+location, playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5"+location, playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6"+location, playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7"+location, playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("Score" + location.ToString(), playerController.money);
        // Reloads the current scene, keeping the ammo and money written just above.
        Application.LoadLevel(Application.loadedLevelName);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Passing true resumes: live Player components are activated, time runs and the joysticks
    /// show; false deactivates them and stops time. Only units with health above 0 are touched.
    /// </summary>
    public void SetPause(bool on)
    {
        foreach (GameObject unit in GameObject.FindGameObjectsWithTag("Player"))
        {
            if (unit.GetComponent<Player>() && unit.GetComponent<Player>().health > 0)
                unit.GetComponent<Player>().SetActive(on);
        }
        foreach (GameObject unit in GameObject.FindGameObjectsWithTag("bot"))
        {
            if (unit.GetComponent<Player>() && unit.GetComponent<Player>().health > 0)
                unit.GetComponent<Player>().SetActive(on);
        }

        if (on)
        {
            Time.timeScale = 1f;
            ShowJOY();
        }
        else
        {
            Time.timeScale = 0f;
            HideJOY();
        }
    }

    /// <summary>
    /// botNum is only read in this class and compared with botMax; nothing here changes it.
    /// </summary>
    public bool CanMakeBot()
    {
        if (botNum >= botMax)
            return false;
        return true;
    }

    public bool CanMakeBotinWave()
    {
        if (botNum >= botMax)
            return false;
        // Alive plus killed bots reaching the wave size stops spawning. For example, botInWave 10
        // with 3 alive and 7 kills gives 10, so no more bots join this wave.
        if (botNum + player.GetComponent<PlayerController>().mission_Kills >= botInWave)
        {
            // The wave ends only once every bot in it is killed and this is not the last wave;
            // endwave then blocks spawning until Update starts the next wave.
            if (waveMAX != waveNumber && player.GetComponent<PlayerController>().mission_Kills >= botInWave)
            {
                endwave = true;
                Nextwave.SetActive(true);
            }
            return false;
        }
        return true;
    }

    private void MakeBotinWave()
    {
        if (!endwave)
        {
            if (CanMakeBotinWave())
            {
                // Whatever f is, cos and sin give a point exactly radius away from the player in
                // the XZ plane; the prefab and its yaw are also picked at random.
                int f = Random.Range(0, 360);
                Vector3 offset = new Vector3(radius * Mathf.Cos(f), 0f, radius * Mathf.Sin(f));
                Instantiate(bot[Random.Range(0, bot.Length)], player.position + offset, Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f)));
            }
        }
    }

    public void MakeBot()
    {
        if (CanMakeBot())
        {
            int f = Random.Range(0, 360);
            // The extra radius/2 on x and z moves the circle's centre off the player: radius 10
            // puts bots on a circle of radius 10 around player.position + (5, 0, 5).
            Vector3 offset = new Vector3(radius * Mathf.Cos(f) + radius / 2f, 0f, radius * Mathf.Sin(f) + radius / 2f);
            // Any prefab may spawn only when cc.status is above 4; otherwise the bot is always
            // bot[0].
            if (cc.status > 4)
                Instantiate(bot[Random.Range(0, bot.Length)], player.position + offset, Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f)));
            else
                Instantiate(bot[0], player.position + offset, Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0f)));
        }
    }
    
    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
