/*
 * Checks the level menu and the city missions. LevelMenuTests builds a MenuManager with two pages
 * of level buttons and seeds PlayerPrefs with progress and star counts. It then checks which
 * buttons are unlocked, starred or blocked, and which scene and keys a choice saves. MissionTests
 * builds the city, three mission markers, a van and a guiding arrow, then moves the player onto
 * markers. It checks that each mission hides the other markers, pays on completion and brings them
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests : SceneKit
{
    MenuManager menu;
    Sprite blocked = new Sprite(), unlocked = new Sprite();
    /// <summary>
    /// Five distinct sprites let an assertion tell which star image a slot received; the tests
    /// expect index 1 for an earned star and index 0 for an unearned one.
    /// </summary>
    Sprite[] star = { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };

    /// <summary>
    /// Registers a Menu scene and a Play scene so LoadLevel and SelectLocation have something to
    /// load. It then wires two pages of three buttons, matching countLvlOnPage, for six level
    /// buttons in all. PlayerPrefs must be set before calling, because the first test expects the
    /// levels flag already consumed once Build returns.
    /// </summary>
    void Build()
    {
        Host.Scene("Menu", () => { });
        Host.Scene("Play", () => { });
        menu = Make<MenuManager>("MenuManager");
        (menu.MainMenu, menu.LocationsMenu) = (Make<RectTransform>("Main"), Make<RectTransform>("Locations"));
        menu.LevelMenu = Make<RectTransform>("Levels");
        (menu.blocked, menu.unlocked, menu.star, menu.countLvlOnPage) = (blocked, unlocked, star, 3);
        menu.textLoading = Hidden("Loading");
        menu.lvlPages = Many(2, p => Go("page" + p, menu.LevelMenu));
        foreach (GameObject page in menu.lvlPages)
            for (int i = 0; i < 3; i++)
            {
                var b = Make<LvlBtn>("button" + i, page);
                (b.curImage, b.lvltext, b.stars) = (b.gameObject.AddComponent<Image>(), Txt("text", b), Many(3, k => Make<Image>("star" + k, b)));
            }
        (menu.playerInfo.LevelsCurrent, menu.playerInfo.LevelsEnded, menu.playerInfo.LevelsMax) = (new int[2], new int[2], new[] { 5, 5 });
        Open();
        Host.Frame();
    }

    LvlBtn Button(int i) => menu.lvlBtns[i];

    [Fact]
    public void ReturningFromALevelOpensTheListWithBlockedNextAndStarredLevels()
    {
        // A levels flag of 1 makes the menu open straight on the level list, and the test expects
        // the flag cleared to 0 afterward.
        PlayerPrefs.SetInt("levels", 1);
        // An ended count of 2 leaves the first three buttons unlocked: button index 2 shows the
        // text 3, while index 3 is blocked with an empty label and disabled stars.
        PlayerPrefs.SetInt("LevelEnded0", 2);
        // Star keys count levels from 1: lvl0_1 set to 3 fills all of button 0's stars, and lvl0_2
        // set to 1 gives button 1 one earned star followed by two empty ones.
        PlayerPrefs.SetInt("lvl0_1", 3);
        PlayerPrefs.SetInt("lvl0_2", 1);
        Build();
        Assert.True(menu.LevelMenu.gameObject.activeSelf && !menu.MainMenu.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("levels"));
        Assert.All(Button(0).stars, s => Assert.Same(star[1], s.sprite));
        Assert.Equal(new[] { star[1], star[0], star[0] }, System.Array.ConvertAll(Button(1).stars, s => s.sprite));
        Assert.True(Button(2).curImage.sprite == unlocked && Button(2).lvltext.text == "3");
        Assert.All(Button(2).stars, s => Assert.Same(star[0], s.sprite));
        Assert.True(Button(3).curImage.sprite == blocked && Button(3).lvltext.text == "");
        Assert.All(Button(3).stars, s => Assert.False(s.enabled));
        Assert.True(Button(5).curImage.sprite == blocked);

        // With two pages, stepping back from page 0 wraps to page 1, and stepping forward from
        // page 1 wraps back to 0.
        menu.NextPage(-1);
        Assert.True(menu.lvlPages[1].activeSelf && !menu.lvlPages[0].activeSelf);
        menu.NextPage(1);
        Assert.Equal(0, menu.currentpage);
    }

    [Fact]
    public void OnlyAnOpenLevelIsSavedAndLoadsScene1()
    {
        PlayerPrefs.SetInt("LevelEnded0", 2);
        Build();
        // Level 3 is past the ended count of 2, so nothing is saved, the loading text stays hidden
        // and no scene loads even after a frame.
        menu.LoadLevel(3);
        Host.Frame();
        Assert.False(menu.textLoading.activeSelf);
        Assert.Equal(string.Empty, Application.loadedLevelName);
        // An open level shows the loading text and saves its index at once; the scene change
        // itself only lands on the next frame.
        menu.LoadLevel(2);
        Assert.True(menu.textLoading.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCurrent0"));
        Host.Frame();
        Assert.Equal("Play", Application.loadedLevelName);
    }

    [Fact]
    public void ALocationOpensItsOwnLevelsAndSurvivalStartsLevel20()
    {
        PlayerPrefs.SetInt("LevelEnded1", 2);
        Build();
        // Location 1 reads its own LevelEnded1 key, which gives the same three-unlocked pattern as
        // location 0 in the first test.
        menu.SelectLocation(1);
        Assert.True(menu.LevelMenu.gameObject.activeSelf);
        Assert.True(Button(2).curImage.sprite == unlocked && Button(3).curImage.sprite == blocked);
        // With survival on, selecting a location skips the list. It saves level 20 as current
        // without touching the ended count, remembers the location and loads Play.
        menu.SwitchSurvival(true);
        menu.SelectLocation(1);
        Assert.Equal(20, PlayerPrefs.GetInt("LevelCurrent1"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Location"));
        Host.Frame();
        Assert.Equal("Play", Application.loadedLevelName);
    }
}

public class MissionTests : CityKit
{
    missioncontroller missions;
    GameObject deliver, survive, destroy, dropOff;
    arrow pointer;
    Transform van;

    /// <summary>
    /// Adds a mission component of type T under the controller, places it and gives it a trigger
    /// sphere. It sets the component's public miss text field through reflection, because the
    /// generic T offers no typed access to that field.
    /// </summary>
    GameObject Marker<T>(string name, Vector3 at) where T : Component
    {
        T m = Make<T>(name, missions);
        m.transform.position = at;
        Sphere(m.gameObject, 1, true);
        m.GetType().GetField("miss").SetValue(m, Txt("miss"));
        return m.gameObject;
    }

    /// <summary>
    /// Builds the city, a five-star strip and three mission markers 50 units out along different
    /// axes. It also adds a van 80 units behind the origin with car damage, and a disabled arrow
    /// whose drop-off starts hidden at (80, 0, 80).
    /// </summary>
    void Build()
    {
        BuildCity();
        var stars = Make<stars>("stars");
        stars.star = Many(5, i => Go("star" + i, stars));
        missions = Make<missioncontroller>("missions");
        deliver = Marker<MissionDeliver>("deliver", new Vector3(50, 0, 0));
        survive = Marker<MissionSurvive>("survive", new Vector3(-50, 0, 0));
        destroy = Marker<missiondestroy>("destroy", new Vector3(0, 0, 50));
        van = Make<Cameras>("van").transform;
        van.position = new Vector3(0, 0, -80);
        van.gameObject.AddComponent<Damage_car>().damage_audio = van.gameObject.AddComponent<AudioSource>();
        pointer = Make<arrow>("arrow");
        pointer.enabled = false;
        pointer.deliverend = dropOff = Hidden("deliverend");
        dropOff.transform.position = new Vector3(80, 0, 80);
        Open();
        Host.Frame();
    }

    /// <summary>
    /// Teleports the player and runs a tenth of a second so trigger callbacks get a chance to fire.
    /// </summary>
    void Walk(Vector3 to)
    {
        pc.transform.position = to;
        Host.Run(0.1f);
    }

    [Fact]
    public void TheKillMissionHidesTheOtherMarkersShowsStarsAndPays1000At15Kills()
    {
        Build();
        // Entering the kill marker hides the other two markers, sets status 5 and shows the kill
        // counter.
        Walk(destroy.transform.position);
        Assert.False(deliver.activeSelf || survive.activeSelf);
        Assert.True(cc.mission && cc.status == 5 && pc.Kills1.enabled);
        Host.Run(0.5f);
        Assert.Equal("Kills: 0/15", pc.Kills1.text);
        Assert.True(GameObject.Find("star4") != null);
        // Setting kills to 15 completes the mission. The expected 1500 is 1000 paid on top of the
        // 500 the player starts with, and the other markers return.
        pc.mission_Kills = 15;
        Host.Run(0.1f);
        Assert.Equal(1500, pc.money);
        Assert.True(deliver.activeSelf && survive.activeSelf);
        Assert.True(!cc.mission && cc.status == 0 && !pc.missionFlag_Kills);
        // The star strip is shown during the mission and removed after it, so star0 is gone 0.6
        // seconds after the payout.
        Host.Run(0.6f);
        Assert.Null(GameObject.Find("star0"));
    }

    [Fact]
    public void TheSurviveMissionPays1000WhenItsTimerEndsAndEveryOtherMarkerComesBack()
    {
        Build();
        Walk(survive.transform.position);
        Assert.InRange(pc.mission_Timer, 39, 179);
        Assert.StartsWith("Survive in ", survive.GetComponent<MissionSurvive>().miss.text);
        // Shortening the timer lets the survive mission finish within the next run.
        pc.mission_Timer = 0.05f;
        Host.Run(0.2f);
        Assert.Equal(1500, pc.money);
        Assert.False(pc.missionFlag_Timer || pc.Time1.enabled);
        Assert.True(deliver.activeSelf && destroy.activeSelf);

        // After a pause, a later kill mission must still hide and restore the delivery marker, so
        // finishing the survive mission leaves the markers usable.
        Host.Run(3f);
        Walk(destroy.transform.position);
        Assert.False(deliver.activeSelf);
        pc.mission_Kills = 15;
        Host.Run(0.1f);
        Assert.True(deliver.activeSelf);
    }

    [Fact]
    public void TheArrowLeadsToAVanThenToTheDropOffWhichPays1000()
    {
        Build();
        Walk(deliver.transform.position);
        Assert.True(pointer.enabled);
        // The arrow is parented to the player and points at the van first, then at the drop-off
        // once the van is reached.
        Assert.Same(pc.transform, pointer.transform.parent);
        Assert.Equal(van.position, pointer.target);
        Walk(van.position);
        Assert.True(dropOff.activeSelf);
        Assert.Equal(dropOff.transform.position, pointer.target);
        // The drop-off is reached with the in-car button shown, as when arriving in the van.
        cc.by_auto_btn.SetActive(true);
        Walk(dropOff.transform.position);
        Assert.Equal(1500, pc.money);
        // Completing the delivery destroys the arrow, hides the drop-off and brings back the other
        // two markers.
        Assert.True(pointer == null && !dropOff.activeSelf);
        Assert.True(survive.activeSelf && destroy.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
