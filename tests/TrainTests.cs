/*
 * Tests for the train game's menus and upgrade shop, plus a check on finishing a level.
 * TrainKit.BuildMenu resets the selected train, seeds the score pref and builds the menu objects
 * in a fixed layout. Each test then calls Open and sends events by name, or calls picker, panel or
 * unlocker methods directly, and checks the prefs, the Global fields, visible objects and loaded
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The train game's menus (Menu2, Menu3): 3D buttons, the train picker with its upgrade sliders
/// and the level list.</summary>
public abstract class TrainKit : SceneKit
{
    protected MyButtomEvents events;
    protected TrainSelect picker;
    protected LevelContainer levels;

    protected void BuildMenu(int score)
    {
        // Global is static and outlives each test instance, so the selected train is reset here.
        // Tests that need another start value set it after this call.
        Global.TrainSelect = 0;
        PlayerPrefs.SetInt("score", score);
        var cam = Make<Camera>("Main Camera", null, "MainCamera");
        events = Make<MyButtomEvents>("events");
        (events.Score, events.GUI1, events.GUI2) = (Make<TextMesh>("Score").gameObject, Go("GUI1"), Hidden("GUI2"));
        picker = Make<TrainSelect>("picker");
        (picker.trains, picker.panels, picker.title) = (Many(4, i => Hidden("train" + i)), Many(4, i => Go("panel" + i)), Many(4, i => Go("title" + i)));
        (picker.buttonNext, picker.buttonPrev, picker.Play, picker.Buy) = (Go("next"), Go("prev"), Go("Play"), Go("Buy"));
        picker.sliders = Many(3, i => Make<Slider>("slider" + i));
        (picker.money, picker.buybutton) = (Many(3, i => Txt("price" + i)), Many(3, i => Hidden("buyUp" + i)));
        levels = Make<LevelContainer>("levels");
        // Each level label is a TextMesh parented under its own level sprite. buttonbuy has 11
        // entries against 10 labels.
        levels.textLevels = Many(10, i => Make<TextMesh>("text", Make<SpriteRenderer>("level" + i)));
        (levels.buttonbuy, levels.spriteUnLock) = (Many(11, i => Hidden("buy" + i)), new Sprite());
    }
}

public class TrainMenuTests : TrainKit
{
    [Fact]
    public void ThreeDButtonsOpenMenusBuyATrainUnlockLevelsAndLoadOnlyOpenLevels()
    {
        Host.Load("Menu2");
        BuildMenu(3500);
        GameObject button = Go("playMenu1");
        button.transform.position = new Vector3(0, 0, 10);
        Sphere(button, 1);
        button.AddComponent<MeshRenderer>();
        button.AddComponent<ButtonMy>();
        Make<ShowHideMag>("mag").mag = Hidden("magPanel");
        Open();
        Host.Frame();
        // With a score of 3500 and nothing bought, the buy button for level 1 shows and the one
        // for level 0 stays hidden.
        Assert.True(levels.buttonbuy[1].activeSelf && !levels.buttonbuy[0].activeSelf);
        Host.Mouse(OnScreen(button.transform.position), true);
        Host.Frame();
        // While the mouse is held on a ButtonMy its material turns gray. After release it is white
        // again and GUI2 has replaced GUI1.
        Assert.Equal(Color.gray.r, button.GetComponent<Renderer>().material.color.r);
        Host.Mouse(OnScreen(button.transform.position), false);
        Host.Frame();
        Assert.True(events.GUI2.activeSelf && !events.GUI1.activeSelf);
        Assert.Equal(1f, button.GetComponent<Renderer>().material.color.r);

        events.EventDown("mag");
        Assert.True(GameObject.Find("magPanel") != null);
        events.EventDown("NextTrain");
        Assert.Equal(1, Global.TrainSelect);
        Assert.True(picker.Buy.activeSelf && !picker.Play.activeSelf && picker.trains[1].activeSelf);
        events.EventDown("BUY");
        // Buying the second train costs 1000 (3500 to 2500), swaps Buy for Play and rewrites the
        // score label.
        Assert.Equal(2500, PlayerPrefs.GetInt("score"));
        Assert.True(!picker.Buy.activeSelf && picker.Play.activeSelf);
        Assert.Equal("2500", events.Score.GetComponent<TextMesh>().text);

        events.EventDown("buy2");
        // Level 2 cannot be bought before level 1, so "LS" stays 0. Buying level 1 then sets it to
        // 1 for 2000 (2500 to 500).
        Assert.Equal(0, PlayerPrefs.GetInt("LS"));
        events.EventDown("buy1");
        Assert.Equal(1, PlayerPrefs.GetInt("LS"));
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.Equal("2", levels.textLevels[1].text);
        Assert.True(levels.buttonbuy[2].activeSelf && !levels.buttonbuy[1].activeSelf);

        events.EventDown("Level3");
        Host.Frame();
        // Level3 is still locked, so the event loads nothing. Level2 is open and loads Game1 with
        // currentLVL 2.
        Assert.Equal("Menu2", Application.loadedLevelName);
        events.EventDown("Level2");
        Host.Frame();
        Assert.Equal("Game1", Application.loadedLevelName);
        Assert.Equal(2, Global.currentLVL);
    }

    [Fact]
    public void NextAndPrevStepFromTheTrainChosenBefore()
    {
        BuildMenu(0);
        // Set after BuildMenu's reset, so Prev and Next step from train 2 and not from 0.
        Global.TrainSelect = 2;
        Open();
        Host.Frame();
        picker.Prev();
        Assert.Equal(1, Global.TrainSelect);
        Assert.True(picker.trains[1].activeSelf && !picker.trains[2].activeSelf);
        picker.Next();
        picker.Next();
        Assert.Equal(3, Global.TrainSelect);
        // Two Next calls from 1 reach 3, the last of the four trains, and hide the Next button.
        Assert.False(picker.buttonNext.activeSelf);
    }

    [Fact]
    public void BackOnlyActsInMenu3()
    {
        Host.Load("Menu2");
        BuildMenu(0);
        Open();
        Host.Frame();
        events.EventDown("Back");
        Host.Frame();
        // In Menu2, Back is expected to do nothing.
        Assert.Equal("Menu2", Application.loadedLevelName);
        events.EventDown("playMenu2");
        Host.Frame();
        // After playMenu2, BuildMenu rebuilds the menu in the new scene, replacing events with the
        // new instance.
        BuildMenu(0);
        Open();
        events.EventDown("Back");
        Host.Frame();
        Assert.Equal("Menu2", Application.loadedLevelName);
        // Back loads Menu2, which destroys the rebuilt events object, so it now compares equal to
        // null.
        Assert.True(events == null);
    }
}

public class TrainUpgradeTests : TrainKit
{
    [Fact]
    public void SlidersStayAtTheBoughtLevelAndPriceEveryLevelAboveItUpToTheirValue()
    {
        // "Svalue01" holds a bought level of 2 for slider 1, so that slider starts at 2 and
        // refuses to go lower.
        PlayerPrefs.SetFloat("Svalue01", 2);
        BuildMenu(2000);
        Open();
        Host.Frame();
        Assert.Equal(2f, picker.sliders[1].value);
        picker.sliders[1].value = 1;
        Assert.Equal(2f, picker.sliders[1].value);
        picker.sliders[0].value = 3;
        // Raising slider 0 to 3 prices the levels above the bought one at 1500, and shows that
        // price on its text and buy button.
        Assert.Equal(1500f, picker.cost[0]);
        Assert.Equal("1500", picker.money[0].text);
        Assert.True(picker.buybutton[0].activeSelf);
        // buyUP(0) pays 1500 (2000 to 500), saves 3 under "Svalue00" and hides that buy button.
        events.buyUP(0);
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("Svalue00"));
        Assert.False(picker.buybutton[0].activeSelf);
        picker.sliders[1].value = 3;
        Assert.Equal(750f, picker.cost[1]);
        picker.sliders[2].value = 2;
        events.EventDown("BUYs3");
        // With only 500 left, the BUYs3 event must leave the score unchanged.
        Assert.Equal(500, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void EngineAndBrakesAddTenUpTo100AndTheChosenTrainShows()
    {
        PlayerPrefs.SetInt("score", 350);
        // The engine starts at 90, so of the two Buy calls only the first can add 10. The score
        // falls by just one 100 charge, 350 to 250.
        PlayerPrefs.SetInt("TrainEngine", 90);
        Text money = Txt("TextScore");
        var engine = Make<ShopPanel>("engine");
        (engine.type, engine.indicator, engine.btnBuy) = (1, Make<Image>("bar"), Make<Image>("buyEngine").gameObject);
        var brakes = Make<ShopPanel>("brakes");
        (brakes.type, brakes.indicator, brakes.btnBuy) = (2, Make<Image>("bar2"), Make<Image>("buyBrakes").gameObject);
        Global.TrainSelect = 1;
        var shown = Make<Selectedtrain>("selected");
        shown.trains = Many(3, i => Go("train" + i));
        Open();
        Host.Frame();
        Assert.True(!shown.trains[0].activeSelf && shown.trains[1].activeSelf && !shown.trains[2].activeSelf);
        engine.Buy();
        engine.Buy();
        Assert.Equal(100, PlayerPrefs.GetInt("TrainEngine"));
        Assert.Equal(250, PlayerPrefs.GetInt("score"));
        brakes.Buy();
        // Brakes go from 0 to 10 for 200 (250 to 50), and the score text shows "$50".
        Assert.Equal(10, PlayerPrefs.GetInt("TrainBrakes"));
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        Assert.Equal("$50", money.text);
        Host.Frame();
        Assert.Equal(1f, engine.indicator.transform.localScale.x);
        // After a frame the engine bar is full at 100, and the brake buy button is dimmed to an
        // alpha of 0.333.
        Assert.Equal(0.333f, brakes.btnBuy.GetComponent<Image>().color.a);
    }
}

public class LevelFinishTests : SceneKit
{
    [Fact]
    public void FinishingGame1SavesLSAndReturnsToMenu3After120Frames()
    {
        Host.Load("Game1");
        var unlocker = Make<LevelUnLocker>("unlocker");
        Open();
        Time.timeScale = 0.5f;
        unlocker.LevelUnLock();
        // Finishing Game1 raises "LS" to 2, but a later finish must not lower a value already at
        // 5.
        Assert.Equal(2, PlayerPrefs.GetInt("LS"));
        PlayerPrefs.SetInt("LS", 5);
        unlocker.LevelUnLock();
        Assert.Equal(5, PlayerPrefs.GetInt("LS"));
        // The return is counted in 60 fps frames despite timeScale 0.5: after 119 frames the scene
        // is still Game1, and after 121 it is Menu3 with timeScale back at 1.
        Host.Run(119 / 60f);
        Assert.Equal("Game1", Application.loadedLevelName);
        Host.Run(2 / 60f);
        Assert.Equal("Menu3", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }
}
