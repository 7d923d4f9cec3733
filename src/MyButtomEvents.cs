/*
 * Handles menu button events for spending score, choosing a train and entering levels, with the
 * score kept in PlayerPrefs under "score". Start reads that score into scoreadd and the Score
 * TextMesh, and caches the scene's LevelContainer and TrainSelect. EventDown compares the incoming
 * name against fixed strings. Each purchase branch checks the saved score, subtracts a price,
 * rewrites the display and stores a flag or a value. Train and upgrade purchases write the "store"
 * and "Svalue" keys that TrainSelect reads back, and buyUP charges the price that TrainSelect has
 * already computed into its cost array.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyButtomEvents : MonoBehaviour 
{
    public GameObject Score;

    /// <summary>
    /// Copy of the saved score used only for display; after writing a purchase, each purchase
    /// reloads it from PlayerPrefs.
    /// </summary>
    int scoreadd;
    LevelContainer levelContainer;
    TrainSelect trainSelect;

    /// <summary>
    /// The playMenu1 event swaps these two, showing GUI2 and hiding GUI1.
    /// </summary>
    public GameObject GUI1, GUI2;

    void Start()
    {
        // Screen.sleepTimeout is a global setting, so the display also stays awake in later scenes
        // unless something resets it.
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        // A missing key reads as 0, so a first run shows a score of 0.
        scoreadd = PlayerPrefs.GetInt("score", 0);
        Score.GetComponent<TextMesh>().text = scoreadd.ToString();
        // Each lookup returns null when the scene has no such object. buyUP, the BUYs, buy and
        // Level branches use these cached references, so they need those objects to be present in
        // this scene.
        levelContainer = FindObjectOfType<LevelContainer>();
        trainSelect = FindObjectOfType<TrainSelect>();
    }

    /// <summary>
    /// Buys the pending upgrade for slider i of the selected train; the price comes from
    /// trainSelect.cost[i], which TrainSelect fills as the slider moves.
    /// </summary>
    public void buyUP(int i)
    {
        // The int score is widened to float for the comparison, and the (int) cast below drops any
        // fraction of the price. Example: a score of 2000 and a cost of 1500 leave 500.
        float a = trainSelect.cost[i];
        if (PlayerPrefs.GetInt("score", 0) >= a)
        {
            PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - (int)a);
            // The key joins "Svalue", the train index and the slider index with no separator. For
            // example, train 2 and slider 1 give "Svalue21", the same key TrainSelect reads to
            // restore and clamp that slider.
            PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + "" + i, trainSelect.sliders[i].value);
            scoreadd = PlayerPrefs.GetInt("score", 0);
            Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            // The button is hidden because the saved value now equals the slider, so nothing is
            // left to buy for it until the slider moves again.
            trainSelect.buybutton[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each check is a separate if, but every name tested is different, so at most one branch acts
    /// per call and an unknown name does nothing.
    /// </summary>
    public void EventDown(string nameIn)
    {
        // playMenu1 switches panels inside the current scene, while playMenu2 leaves it for Menu3.
        if (nameIn == "playMenu1")
        {
            GUI2.SetActive(true);
            GUI1.SetActive(false);
        }
        if (nameIn == "playMenu2")
        {
            Application.LoadLevel("Menu3");
        }

        if (nameIn == "NextTrain")
        {
            // Looks TrainSelect up again at call time instead of using the field cached in Start.
            TrainSelect ts = FindObjectOfType<TrainSelect>();
            ts.Next();
        }
        if (nameIn == "PrevTrain")
        {
            TrainSelect ts = FindObjectOfType<TrainSelect>();
            ts.Prev();

        }

        // Back acts only while Menu3 is loaded and returns to Menu2; in any other scene this name
        // does nothing.
        if ((nameIn == "Back") && (Application.loadedLevelName == "Menu3"))
        {
            Application.LoadLevel("Menu2");
        }


        if (nameIn == "mag")
        {
            // GameObject.Find searches by name when the event arrives, so an active object named
            // mag must exist at that moment.
            GameObject.Find("mag").GetComponent<ShowHideMag>().Mag(true) ;
        }

        if (nameIn == "BUY")
        {
            
            // Train indexes 0 to 3 each cost 1000 and run identical code; any other index leaves
            // the score untouched.
            switch (Global.TrainSelect)
            {
                case 0:
                    if (PlayerPrefs.GetInt("score", 0) >= 1000)
                    {

                        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 1000);
                        scoreadd = PlayerPrefs.GetInt("score", 0);
                        Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                        // Setting "store" plus the index to 1 marks the train as owned.
                        // TrainSelect.LoadData reads that flag into trainmass, and play() then
                        // hides Buy and shows Play for this train.
                        PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
                        TrainSelect ts = FindObjectOfType<TrainSelect>();
                        ts.play();
                        
                    }
                    break;
                case 1:
                    if (PlayerPrefs.GetInt("score", 0) >= 1000)
                    {

                        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 1000);
                        scoreadd = PlayerPrefs.GetInt("score", 0);
                        Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                        PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
                        TrainSelect ts = FindObjectOfType<TrainSelect>();
                        ts.play();
                    }
                    break;
                case 2:
                    if (PlayerPrefs.GetInt("score", 0) >= 1000)
                    {

                        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 1000);
                        scoreadd = PlayerPrefs.GetInt("score", 0);
                        Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                        PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
                        TrainSelect ts = FindObjectOfType<TrainSelect>();
                        ts.play();
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt("score", 0) >= 1000)
                    {
                        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 1000);
                        scoreadd = PlayerPrefs.GetInt("score", 0);
                        Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                        PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
                        TrainSelect ts = FindObjectOfType<TrainSelect>();
                        ts.play();
                    }
                    break;
            }
        }

        if (nameIn == "BUYs1")
        {
            // Charges like buyUP(0) but leaves the buy button as it is; BUYs2 and BUYs3 do the
            // same for sliders 1 and 2.
            float a = trainSelect.cost[0];
            if (PlayerPrefs.GetInt("score", 0) >= a)
            {
                
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - (int)a);
                PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + "0", trainSelect.sliders[0].value);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }

        if (nameIn == "BUYs2")
        {
            float a = trainSelect.cost[1];
            if (PlayerPrefs.GetInt("score", 0) >= a)
            {

                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - (int)a);
                PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + "1", trainSelect.sliders[1].value);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }

        if (nameIn == "BUYs3")
        {
            float a = trainSelect.cost[2];
            if (PlayerPrefs.GetInt("score", 0) >= a)
            {

                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - (int)a);
                PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + "2", trainSelect.sliders[2].value);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }

        if (nameIn == "buy1")
        {
            // The score is checked before subtracting, so a non-negative score never goes below
            // zero. Prices rise by 1000 per step, from 2000 for buy1 to 8000 for buy7, and buy8 to
            // buy10 also cost 8000.
            if (PlayerPrefs.GetInt("score", 0) >= 2000)
            {
                // LS is overwritten with the bought number, not added to, so it keeps only the
                // latest purchase.
                PlayerPrefs.SetInt("LS", 1);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0)-2000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                levelContainer.StartC();   
            }
        }

        if (nameIn == "buy2")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 3000)
            {
                PlayerPrefs.SetInt("LS", 2);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 3000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                levelContainer.StartC();
            }
        }
        if (nameIn == "buy3")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 4000)
            {
                // Example: a score of 4500 passes the 4000 check, leaves 500 and sets LS to 3.
                PlayerPrefs.SetInt("LS", 3);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 4000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                levelContainer.StartC();

            }

        }
        if (nameIn == "buy4")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 5000)
            {
                PlayerPrefs.SetInt("LS", 4);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 5000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                levelContainer.StartC();
            }
        }
        if (nameIn == "buy5")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 6000)
            {
                PlayerPrefs.SetInt("LS", 5);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 6000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
                levelContainer.StartC();
            }
        }
        if (nameIn == "buy6")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 7000)
            {
                PlayerPrefs.SetInt("LS", 6);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 7000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                // From buy6 on, StartC runs before the display refresh; by then the saved score
                // has already been reduced.
                levelContainer.StartC();
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }
        if (nameIn == "buy7")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 8000)
            {
                PlayerPrefs.SetInt("LS", 7);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 8000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                levelContainer.StartC();
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }
        if (nameIn == "buy8")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 8000)
            {
                PlayerPrefs.SetInt("LS", 8);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 8000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                levelContainer.StartC();
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }
        if (nameIn == "buy9")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 8000)
            {
                PlayerPrefs.SetInt("LS", 9);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 8000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                levelContainer.StartC();
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }
        if (nameIn == "buy10")
        {
            if (PlayerPrefs.GetInt("score", 0) >= 8000)
            {
                PlayerPrefs.SetInt("LS", 10);
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score", 0) - 8000);
                scoreadd = PlayerPrefs.GetInt("score", 0);
                levelContainer.StartC();
                Score.GetComponent<TextMesh>().text = scoreadd.ToString();
            }
        }
        if (nameIn == "Level1")
        {
            // Level1 loads Game1 without any lock check. Every Level branch sets Global.currentLVL
            // and Global.reverse before any scene load, so Game1 can read them.
            Global.reverse = false;
            Global.currentLVL = 1;
            Application.LoadLevel("Game1");
        }
        if (nameIn == "Level2")
        {
            // These values are set before the lock test, so choosing a locked level still changes
            // currentLVL and reverse even though no scene loads.
            Global.currentLVL = 2;
            Global.reverse = false;
            // Level n loads only if levelContainer.GetLockLevel(n - 1) returns true.
            if (levelContainer.GetLockLevel(1))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level3")
        {
            Global.currentLVL = 3;
            Global.reverse = false;
            if (levelContainer.GetLockLevel(2))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level4")
        {
            Global.currentLVL = 4;
            Global.reverse = false;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(3))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level5")
        {
            Global.currentLVL = 5;
            Global.reverse = false;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(4))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level6")
        {
            Global.currentLVL = 6;
            // Levels 1 to 5 set reverse to false and levels 6 to 10 set it to true; all ten
            // branches load the same Game1 scene.
            Global.reverse = true;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(5))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level7")
        {
            Global.currentLVL = 7;
            Global.reverse = true;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(6))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level8")
        {
            Global.currentLVL = 8;
            Global.reverse = true;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(7))
            {
                Application.LoadLevel("Game1");
            }
        }
        if (nameIn == "Level9")
        {
            Global.currentLVL = 9;
            Global.reverse = true;
            Debug.Log(Global.reverse);

           if (levelContainer.GetLockLevel(8))
           {
               Application.LoadLevel("Game1");
           }
        }
        if (nameIn == "Level10")
        {
            Global.currentLVL = 10;
            Global.reverse = true;
            Debug.Log(Global.reverse);

            if (levelContainer.GetLockLevel(9))
            {
                Application.LoadLevel("Game1");
            }
        }
    }
}
