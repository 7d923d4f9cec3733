/*
 * Drives the main menu: it loads each location's saved progress into playerInfo, switches between
 * the main, location and level panels, and paints level buttons as locked, next to play or
 * completed with stars. Picking a location either starts survival or shows its levels. Picking a
 * level writes progress back and loads scene index 1, where GameController reads "LevelCurrent"
 * plus the location. A button index is zero-based, while its star key "lvl<location>_<n>" uses n =
 * index + 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour
{
  public const int mainMenuSelector = 0;
  public const int locationsSelector = 1;
  public const int levelsSelector = 2;
  private bool isSurvival;
  public RectTransform MainMenu;
  public RectTransform LocationsMenu;
  public RectTransform LevelMenu;
  public Sprite blocked;
  public Sprite unlocked;
  public Sprite[] star;
  public GameObject[] lvlButtons;
  public GameObject[] locationButtons;
  public GameObject textLoading;
  public PlayerData playerInfo;
  public LvlBtn[] lvlBtns;
  public GameObject[] lvlPages;
  public int countLvlOnPage;
  public int currentpage;
  
  private void Start()
  {
    this.LoadPlayerData();
    // The flat array assumes every page holds countLvlOnPage buttons: page k's buttons are placed
    // from k*tmp.Length on, so with 6 per page, page 1 fills slots 6 to 11.
    lvlBtns = new LvlBtn[lvlPages.Length*countLvlOnPage];
    for (int k=0;k<lvlPages.Length;k++)
    {
        LvlBtn[] tmp = lvlPages[k].GetComponentsInChildren<LvlBtn>();
        for (int i=0;i<tmp.Length;i++)
        {
            lvlBtns[(k*tmp.Length) + i] = tmp[i];
        }

        // Only the first page starts visible, matching currentpage 0.
        if(k>0)
            lvlPages[k].SetActive(false);
    }

    // GameController.LoadMenu sets "levels" before returning here; the value 1 reopens the level
    // list once. With the key missing, no panel is switched by code.
    if (PlayerPrefs.HasKey("levels"))
    {
        if (PlayerPrefs.GetInt("levels", 0) == 1)
        {
            SelectMenu(levelsSelector);
            UpdateLvlBtn();

            // Clearing the flag means a later menu start shows the main menu.
            PlayerPrefs.SetInt("levels", 0);
        }
        else
            SelectMenu(mainMenuSelector);
    }
  }

  private void SelectMenu(int i)
  {
        this.LevelMenu.gameObject.SetActive(i == levelsSelector);
        this.LocationsMenu.gameObject.SetActive(i == locationsSelector);
        this.MainMenu.gameObject.SetActive(i == mainMenuSelector);
    }

  public void NextPage(int i)
  {
    // Wraps both ways: with 3 pages, 2 + 1 goes to 0 and 0 - 1 goes to 2. A step that overshoots
    // an end by more lands on the first or last page.
    this.currentpage+=i;
      if (currentpage < 0)
          currentpage = lvlPages.Length-1;
      if (currentpage >= lvlPages.Length)
          currentpage = 0;

      for (int k = 0; k < lvlPages.Length;k++ )
      {
          if (k != currentpage)
              lvlPages[k].SetActive(false);
          else
              lvlPages[k].SetActive(true);
      }
  }

  private void LoadPlayerData()
  {
    // Progress is loaded for every location in the arrays.
    for (int index = 0; index < this.playerInfo.LevelsEnded.Length; ++index)
    {
    // LevelsCurrent must be at least as long as LevelsEnded. A missing LevelEnded key sets 0,
    // which leaves only the first level open.
    if (PlayerPrefs.HasKey("LevelCurrent" + index))
            playerInfo.LevelsCurrent[index] = PlayerPrefs.GetInt("LevelCurrent" + index);
    if (PlayerPrefs.HasKey("LevelEnded" + index))
      this.playerInfo.LevelsEnded[index] = PlayerPrefs.GetInt("LevelEnded"+ index);
    else
      this.playerInfo.LevelsEnded[index] = 0;
    }
    if (PlayerPrefs.HasKey("Score"))
      this.playerInfo.Score = PlayerPrefs.GetInt("Score");
    if (PlayerPrefs.HasKey("GAMEMODE"))
      this.playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
    if (!PlayerPrefs.HasKey("Location"))
      return;
    this.playerInfo.Location = PlayerPrefs.GetInt("Location");
  }

  public void SetGameMode(int mode)
  {
    this.playerInfo.GAMEMODE = mode;
  }

  public void SelectLocation(int locNum)
  {
    this.playerInfo.Location = locNum;
    // The survival switch decides whether a location pick starts play at once or opens that
    // location's level list.
    if (this.isSurvival)
      this.LoadSurvival();
    else
    {
      this.SelectMenu(levelsSelector);
      this.UpdateLvlBtn();
    }
  }

  private void SavePlayerData()
  {
    // Only the selected location's entries are written; other locations keep what was saved
    // before.
    PlayerPrefs.SetInt("LevelCurrent" + this.playerInfo.Location, this.playerInfo.LevelsCurrent[this.playerInfo.Location]);
    PlayerPrefs.SetInt("LevelEnded" + this.playerInfo.Location, this.playerInfo.LevelsEnded[this.playerInfo.Location]);
    PlayerPrefs.SetInt("Score", this.playerInfo.Score);
    PlayerPrefs.SetInt("GAMEMODE", this.playerInfo.GAMEMODE);
    PlayerPrefs.SetInt("Location", this.playerInfo.Location);
  }

  public void LoadLevel(int levelID)
  {
    int location = this.playerInfo.Location;
    // LevelsEnded is the highest open index: with LevelsEnded 3 only IDs 0 to 3 load, and a higher
    // tap is ignored without feedback.
    if (levelID > this.playerInfo.LevelsEnded[location] || levelID > this.playerInfo.LevelsMax[location])
      return;
    this.playerInfo.LevelsCurrent[location] = levelID;
    this.SavePlayerData();
    this.textLoading.SetActive(true);
    Debug.Log("Loading level " + levelID.ToString() + " in location " + location.ToString());
    // Both level starts and survival starts load scene build index 1.
    Application.LoadLevel(1);
    LANRIDORFlurry.Instance.pSetEventKeyVal("Tap Play Game", "Level"+levelID);
  }

  public void SwitchSurvival(bool on)
  {
    this.isSurvival = on;
  }

  public void LoadSurvival()
  {
    int location = this.playerInfo.Location;
    Debug.Log("SURVIVAL MODE ACTIVATED");
    // Survival skips the unlock check and stores 20 as this location's current level.
    this.playerInfo.LevelsCurrent[location] = 20;
    this.SavePlayerData();
    this.textLoading.SetActive(true);
    Application.LoadLevel(1);
  }

  /// <summary>
  /// Paints the first n entries of lvlButtons by the same three states as UpdateLvlBtn, with one
  /// image per button: star[4] when locked, star[0] for the next level and star[starCount] for a
  /// completed one.
  /// </summary>
  private void UpdateStars(int n)
  {
        int location = this.playerInfo.Location;
    for (int index = 0; index < n; ++index)
    {
      if (index > this.playerInfo.LevelsEnded[location] || index >= this.playerInfo.LevelsMax[location])
      {
        this.lvlButtons[index].transform.FindChild("Image").GetComponent<Image>().sprite = this.star[4];
        this.lvlButtons[index].transform.FindChild("Text").gameObject.SetActive(false);
        this.lvlButtons[index].GetComponent<Image>().sprite = this.blocked;
      }
      else if (index == this.playerInfo.LevelsEnded[location])
      {
        this.lvlButtons[index].transform.FindChild("Image").GetComponent<Image>().sprite = this.star[0];
        this.lvlButtons[index].transform.FindChild("Text").gameObject.SetActive(true);
        this.lvlButtons[index].GetComponent<Image>().sprite = this.unlocked;
      }
      else
      {
        int starCount = 0;
        string starKey = "lvl" + location + "_" + (index + 1);
        if (PlayerPrefs.HasKey(starKey))
          starCount = PlayerPrefs.GetInt(starKey);
        // Saved counts outside 0 to 3 leave the image as it was.
        if (starCount >= 0 && starCount < 4)
          this.lvlButtons[index].transform.FindChild("Image").GetComponent<Image>().sprite = this.star[starCount];
        this.lvlButtons[index].transform.FindChild("Text").gameObject.SetActive(true);
        this.lvlButtons[index].GetComponent<Image>().sprite = this.unlocked;
      }
    }
  }

    public void UpdateLvlBtn()
    {
        int location = playerInfo.Location;
        for (int index = 0; index < lvlBtns.Length; ++index)
        {
            // With LevelsEnded 2 and LevelsMax 10, indices 0 and 1 are completed, 2 is next to
            // play, and 3 onward are locked.
            if (index > this.playerInfo.LevelsEnded[location] || index >= this.playerInfo.LevelsMax[location])
            {
          lvlBtns[index].curImage.sprite = blocked;
          lvlBtns[index].lvltext.text = string.Empty;
          for (int i = 0; i < lvlBtns[index].stars.Length;i++ )
              lvlBtns[index].stars[i].enabled = false;
            }
            else if (index == this.playerInfo.LevelsEnded[location])
            {
          lvlBtns[index].curImage.sprite = unlocked;
          lvlBtns[index].lvltext.text = (index + 1).ToString();
          for (int i = 0; i < lvlBtns[index].stars.Length; i++)
          {
              lvlBtns[index].stars[i].enabled = true;
              lvlBtns[index].stars[i].sprite = star[0];
          }
            }
            else
      {
        // A missing key counts as 0 stars.
        int starCount = 0;
                string starKey = "lvl" + location + "_" + (index + 1);
        if (PlayerPrefs.HasKey(starKey))
          starCount = PlayerPrefs.GetInt(starKey);
        // An out-of-range count leaves the star slots untouched, but the button still shows as
        // unlocked with its number.
        if (starCount >= 0 && starCount < 4)
        {
            for (int i = 0; i < lvlBtns[index].stars.Length; i++)
            {
                // Fills the first starCount slots with star[1] and the rest with star[0], so 2
                // stars on three slots gives star[1], star[1], star[0].
                if (i < starCount)
                {
                    lvlBtns[index].stars[i].enabled = true;
                    lvlBtns[index].stars[i].sprite = star[1];
                }
                else
                {
                    lvlBtns[index].stars[i].enabled = true;
                    lvlBtns[index].stars[i].sprite = star[0];
                }
            }
        }
                lvlBtns[index].curImage.sprite = unlocked;
                lvlBtns[index].lvltext.text = (index + 1).ToString();
      }
    }
  }

    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
}
