/*
 * Shows one train at a time with its panel and title, and handles ownership and upgrade sliders
 * stored in PlayerPrefs. Next and Prev move indexTrain, copy it to Global.TrainSelect and call
 * play. play reloads the owned flags from the "store" keys, sets Buy or Play for the selected
 * train, rewires the sliders and restores their bought values from the "Svalue" keys.
 * ValueChangeCheck keeps each slider at or above its bought value and puts the price of the
 * difference into cost, which MyButtomEvents charges. Start must create cost and trainmass before
 * play reads them.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelect : MonoBehaviour {

    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;

    public GameObject buttonNext;
    public GameObject buttonPrev;

    public GameObject Play;
    public GameObject Buy;

    public TextMesh nameTrain;

    public GameObject lockTrain;

    /// <summary>
    /// Tracks Global.TrainSelect; Next and Prev change it and write it back.
    /// </summary>
    int indexTrain;

    /// <summary>
    /// Ownership flags, where 1 means owned; index 0 is always set to 1.
    /// </summary>
    public int[] trainmass;

    public Slider[] sliders;

    public Text[] money;

    public float[] cost;

    public GameObject[] buybutton;

	// Use this for initialization
	public void Start ()
    {
        // Both arrays are created here, replacing any values set in the inspector. Start calls
        // play only outside Menu3; inside Menu3, play first runs from Next, Prev or a train
        // purchase.
        cost = new float[3];
        trainmass = new int[4];
        indexTrain = Global.TrainSelect;
        if (Application.loadedLevelName != "Menu3")
        {
            play();
        }
        
        trains[Global.TrainSelect].SetActive(true);
    }

    void LoadData()
    {
        // Index 0 is skipped and then forced to 1, so the first train counts as owned without any
        // store key. For example, store2 = 1 sets trainmass[2] to 1.
        for (int i = 1; i < trainmass.Length; i++)
        {
            trainmass[i] = PlayerPrefs.GetInt("store" + i, 0);
        }
        trainmass[0] = 1;
    }

    public void play()
    {
        LoadData();
        for (int i = 0; i < sliders.Length; i++)
        {
            // Each call replaces the listener, so ValueChangeCheck runs once per change.
            sliders[i].onValueChanged.RemoveAllListeners();
            sliders[i].onValueChanged.AddListener(delegate { ValueChangeCheck(); });
        }
        for (int i = 0; i < title.Length; i++)
        {
            // Titles show for unowned trains, while Buy and Play are switched only for the
            // selected train.
            if (trainmass[i] == 1)
            {
                title[i].SetActive(false);
                if (i == Global.TrainSelect)
                {
                    Buy.SetActive(false);
                    Play.SetActive(true);
                }
            }
            else
            {

                title[i].SetActive(true);
                if (i == Global.TrainSelect)
                {
                    Buy.SetActive(true);
                    Play.SetActive(false);
                }
            }
        }

        // Setting value after the listeners are attached fires ValueChangeCheck whenever the value
        // changes. That call finds the slider at its bought level and clears its price and buy
        // button.
        for (int i = 0; i < sliders.Length; i++)
        {
            sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i),0);
        }
        title[0].SetActive(false);
    }

    public void Next()
    {
        indexTrain++;
        buttonPrev.SetActive(true);
        // Next is hidden on reaching the last train, and Prev is shown again.
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {

            trains[i].SetActive(false);
            panels[i].SetActive(false);
            title[i].SetActive(false);
        }

        trains[indexTrain].SetActive(true);
        panels[indexTrain].SetActive(true);
        title[indexTrain].SetActive(true);
        // These settings assume an unowned train; play() below switches them back for an owned
        // train and hides the title shown just above.
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        play();
        for (int i = 0; i < sliders.Length; i++)
        {
            sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + indexTrain + i), 0);
        }
        for (var i = 0; i < money.Length;i++)
        {
            // Price labels are cleared after the slider values are restored.
            money[i].text = null;
        }
    }

    public void Prev()
    {
        indexTrain--;
        buttonNext.SetActive(true);
        // Prev is hidden at the first train, and Next is shown again.
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }

        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
            title[i].SetActive(false);
            panels[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        panels[indexTrain].SetActive(true);
        title[indexTrain].SetActive(true);
        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);
        if (PlayerPrefs.GetInt("store", 0) >= 0) 
        {
            play();
        }
        for (int i = 0; i < sliders.Length; i++)
        {
            sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i), 0);
        }
        for (var i = 0; i < money.Length; i++)
        {
            money[i].text = null;
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void ValueChangeCheck() 
    {
        for (int i = 0; i < sliders.Length; i++)
        {
            // Setting value inside the handler raises onValueChanged again; the nested call then
            // sees the bought value and changes nothing more.
            if (sliders[i].value < PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i), 0))
            {
                sliders[i].value = PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i), 0);
            }
        }
        for (int i = 0; i < money.Length; i++)
        {
            float a = 0;
            if (sliders[i].value - PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i), 0) != 0)
            {
                // The price counts the levels above the bought one up to the slider value: from 0,
                // a value of 3 costs 250 + 500 + 750 = 1500; from 2 it costs 750.
                for (float j = PlayerPrefs.GetFloat(("Svalue" + Global.TrainSelect + i), 0) + 1; j <= sliders[i].value; j++)
                {
                    a += j * 250;
                }

                cost[i] = a;
                // a stays 0 when the slider is above the bought value by less than one step. For
                // example, with bought 2 and slider 2.5, j starts at 3, which is above 2.5, so
                // there is no price and no button.
                if (a != 0)
                {
                    buybutton[i].SetActive(true);
                    money[i].text = a.ToString();
                }
                else
                {
                    buybutton[i].SetActive(false);
                }
            }
            else
            {
                // An unchanged slider sets its price to 0, so buyUP for it subtracts nothing.
                cost[i] = 0;
                buybutton[i].SetActive(false);
                    money[i].text = null;
            }
        }
    }
}
