/*
 * Plays the fire truck level from FireTruckLevel.Build, driving its Control through button methods
 * and simulated time. The tests cover starting in the truck, leaving it to spray fires, level and
 * score progress, the cannon joystick and timeouts. They also cover the pause, camera, radio and
 * gear buttons, scene loading, the tutorial chain and damage to the truck. Setting the tutor pref
 * to 0 before building keeps the tutorial from opening, and TutorialTests alone leaves it unset.
 */
using UnityEngine;
using Xunit;

public class FireTruckTests : SceneKit
{
    FireTruckLevel level;
    Control c => level.control;

    /// <summary>
    /// Turns off the tutorial, builds the level with a fire at each given point and runs one frame
    /// so the level has started.
    /// </summary>
    void Play(params Vector3[] fires)
    {
        PlayerPrefs.SetInt("tutor", 0);
        level = FireTruckLevel.Build(fires);
        Host.Frame();
    }

    [Fact]
    public void StartsInTheTruckWithOneFireLitAndTimeSet()
    {
        Play(new Vector3(0, 0, 10), new Vector3(30, 0, 0), new Vector3(-30, 0, 0));
        // The run starts with the player hidden inside the truck, the detector parented to the
        // truck and exactly one fire lit.
        Assert.False(c.Player.activeSelf);
        Assert.True(c.by_auto_btn.activeSelf);
        Assert.Same(level.truck.transform, c.player_detected.transform.parent);
        Assert.Single(level.fires, f => f.transform.parent.gameObject.activeSelf);
        Assert.Equal(1, c.lvlcount);
        Assert.InRange(c.time, 6f, 6f + 32f / 2);
        // The tank starts at its full 250, and the spray power is 5.5.
        Assert.Equal(250f, c.waterbar);
        Assert.Equal(5.5f, c.power);
    }

    [Fact]
    public void SprayingFromOutsideTheTruckPutsTheFireOutAndRaisesLevelAndScore()
    {
        Play(new Vector3(0, 0, 10));
        firebar fire = level.fires[0];
        // Leaving the truck hides the in-car button and disables the truck's car controller.
        c.button_ugon();
        Assert.False(c.by_auto_btn.activeSelf);
        Assert.False(level.truck.GetComponent<RCCCarControllerV2>().enabled);
        level.cannon.waterbutton(true);
        Host.Run(1.5f);
        Assert.True(level.cannonWater.activeSelf);
        // After 1.5 seconds of spraying, the fire is down by one power step and some water has
        // been used.
        Assert.Equal(fire.maxhealth - c.power, fire.health, 2);
        Assert.True(c.waterbarcurrent < c.waterbar);

        // Once the fire is out, the level rises to 2 and the score to 80. The fire is relit with a
        // maximum health between 40 and 46, twice a range of 20 to 23.
        Host.Run(6f);
        Assert.Equal(2, c.lvlcount);
        Assert.Equal(80, PlayerPrefs.GetInt("score"));
        Assert.Equal("Level: 2", c.lvltext.text);
        Assert.Equal("Score: 80", c.scoretext.text);
        Assert.True(fire.transform.parent.gameObject.activeSelf);
        Assert.InRange(fire.maxhealth, 2 * 20f, 2 * 23f);
    }

    [Fact]
    public void ALevelThatNeedsTwoFiresLightsTwoDifferentOnes()
    {
        Play(new Vector3(0, 0, 10), new Vector3(0, 0, 8));
        c.lvlcount = 4;
        Random.InitState(1); // from here, level 5 would draw the same fire twice
        c.button_ugon();
        level.cannon.waterbutton(true);
        Host.Run(6f);
        Assert.Equal(5, c.lvlcount);
        // Both fires end up lit, and the counter reads 0 of 2.
        Assert.All(level.fires, f => Assert.True(f.transform.parent.gameObject.activeSelf));
        Assert.Equal("Fire: 0/2", c.firetext.text);
    }

    [Fact]
    public void AReleasedJoystickTurnsTheCannonBackToWhereItFacedAtStart()
    {
        Play(new Vector3(0, 0, 10));
        c.button_ugon();
        Vector3 rest = level.cannon.joy1.position;
        // Pushing the joystick 2000 units to the side turns the cannon more than 20 degrees within
        // a second.
        level.cannon.joy1.position = rest + new Vector3(2000, 0, 0);
        Host.Run(1f);
        Assert.True(Vector3.Angle(Vector3.forward, level.cannon.transform.forward) > 20);
        // The truck is turned 90 degrees first. Releasing the joystick then brings the cannon back
        // within 5 degrees of the truck's forward, not the world's.
        level.truck.transform.rotation = Quaternion.Euler(0, 90, 0);
        level.cannon.joy1.position = rest;
        Host.Run(3f);
        Assert.True(Vector3.Angle(level.truck.transform.forward, level.cannon.transform.forward) < 5);
    }

    [Fact]
    public void TimeOutPausesStopsTheTruckAndShowsTheEndMenu()
    {
        Play(new Vector3(0, 0, 10));
        // A hundredth of a second left runs out within one frame.
        c.time = 0.01f;
        Host.Frame();
        Assert.True(c.Pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.truck.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(c.end_menu.activeSelf);
    }
}

public class TruckButtonsTests : SceneKit
{
    FireTruckLevel level;
    Control c => level.control;

    [Fact]
    public void PauseCamerasRadioGearsAndGettingOutAndIn()
    {
        PlayerPrefs.SetInt("tutor", 0);
        level = FireTruckLevel.Build(new Vector3(0, 0, 30));
        Host.Frame();
        var rcc = level.truck.GetComponent<RCCCarControllerV2>();
        c.button_pause();
        Assert.True(c.Pause && c.pause_menu.activeSelf && !rcc.enabled && Time.timeScale == 0);
        c.button_play();
        Assert.True(!c.Pause && !c.pause_menu.activeSelf && rcc.enabled && Time.timeScale == 1);
        // Inside the truck, the camera button cycles views 1 to 4 and back to 0, and only view 3
        // sets the camera's Switch flag.
        for (int i = 1; i <= 5; i++)
        {
            c.button_cam();
            Assert.Equal(i % 5, c.cam);
            Assert.Same(c.View[i % 5].transform, c.my_camera.target);
            Assert.Equal(i == 3, c.my_camera.Switch);
        }
        // The radio plays clip 0, stops on the next press, then plays clip 2 with i_radio wrapped
        // back to 0.
        c.button_radio();
        Assert.True(c.radio_source.isPlaying);
        Assert.Same(c.radio[0], c.radio_source.clip);
        c.button_radio();
        Assert.False(c.radio_source.isPlaying);
        c.button_radio();
        Assert.Same(c.radio[2], c.radio_source.clip);
        Assert.Equal(0, c.i_radio);
        // The two gear buttons swap which of kppD and kppR is shown.
        c.button_kprD();
        Assert.True(!c.kppD_btn.activeSelf && c.kppR_btn.activeSelf);
        c.button_Kprf();
        Assert.True(c.kppD_btn.activeSelf && !c.kppR_btn.activeSelf);

        // On foot the truck's mass is 5000, and the camera steps to views 5 and 6, with Switch set
        // only on 5. Back in the truck the mass returns to 1500, view 3 is targeted and the move
        // button hides.
        c.button_ugon();
        Assert.Equal(5000f, level.truck.GetComponent<Rigidbody>().mass);
        c.button_cam();
        Assert.True(c.cam == 5 && c.my_camera.Switch);
        c.button_cam();
        Assert.True(c.cam == 6 && !c.my_camera.Switch);
        c.button_ugon();
        Assert.True(c.by_auto_btn.activeSelf && rcc.enabled && !c.move_btn.activeSelf);
        Assert.Equal(1500f, level.truck.GetComponent<Rigidbody>().mass);
        Assert.Same(c.View[3].transform, c.my_camera.target);
    }

    [Fact]
    public void ReplayExitAndShopLoadTheirScenesWithTimeRunning()
    {
        PlayerPrefs.SetInt("tutor", 0);
        Host.Scene("Level1", () => level = FireTruckLevel.Build(new Vector3(0, 0, 30)));
        Host.Load("Level1");
        Host.Frame();
        Control first = c;
        c.button_pause();
        // Replay reloads Level1 with a new Control and restores time scale 1 after the pause.
        c.button_replay();
        Host.Frame();
        Assert.True(first == null && c != null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Level1", Application.loadedLevelName);
        // Exit goes to Screen1; after Level1 is loaded again, shop goes to Screen3.
        c.button_exit();
        Host.Frame();
        Assert.Equal("Screen1", Application.loadedLevelName);
        Host.Load("Level1");
        c.button_shop();
        Host.Frame();
        Assert.Equal("Screen3", Application.loadedLevelName);
    }
}

public class TutorialTests : SceneKit
{
    [Fact]
    public void FirstRunShowsPageZeroAndClosingPageOneChainsPageTwoAfterFiveSeconds()
    {
        // No tutor pref is set here, so the first run shows tutorial page 0 with the toggle on and
        // the game paused.
        var level = FireTruckLevel.Build(new Vector3(0, 0, 30));
        Control c = level.control;
        Host.Frame();
        Assert.True(c.Tutotial[0].activeSelf && c.tut.isOn && c.Pause);
        Assert.Equal(0f, Time.timeScale);
        c.closeTutor(0);
        c.button_play();
        // With page 0 closed, moving the truck brings up page 1 and pauses again.
        level.truck.GetComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
        Host.Frame();
        Assert.True(c.Tutotial[1].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        c.closeTutor(1);
        c.button_play();
        // Closing page 1 starts a five-second wait before page 2, so page 2 is still hidden at 4.9
        // seconds and shown at 5.1.
        Host.Run(4.9f);
        Assert.False(c.Tutotial[2].activeSelf);
        Host.Run(0.2f);
        Assert.True(c.Tutotial[2].activeSelf);
        // Turning the toggle off saves tutor 0 and clears TUTOR straight away.
        c.tut.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt("tutor", 1));
        Assert.False(c.TUTOR);
    }
}

public class TruckDamageTests : SceneKit
{
    FireTruckLevel level;
    Control c => level.control;
    Damage_car damage => level.truck.GetComponent<Damage_car>();

    /// <summary>
    /// Places a named trigger sphere; the truck's reaction depends on the name.
    /// </summary>
    GameObject Thing(string name, Vector3 at, float radius = 0.5f)
    {
        GameObject g = Go(name);
        g.transform.position = at;
        Sphere(g, radius, true);
        return g;
    }

    void Play()
    {
        PlayerPrefs.SetInt("tutor", 0);
        level = FireTruckLevel.Build(new Vector3(0, 0, 30));
        Host.Frame();
    }

    [Fact]
    public void TriggerHitsCostHealthFireBelow200AndWaterExplodesAndEndsTheRun()
    {
        Play();
        // A rock ahead and a road behind touch the truck, and one point of health is expected lost
        // from 500.
        Thing("rock", new Vector3(0, 0, 1));
        Thing("road", new Vector3(0, 0, -1));
        Open();
        Host.Run(0.1f);
        Assert.Equal(499, damage.health);
        // Below 200 health a fire effect is attached to the truck.
        damage.health = 150;
        Host.Frame();
        Assert.NotNull(level.truck.transform.FindChild("fx_fire(Clone)"));

        // A driver with Death_player and a collider is added, and the water hit is expected to
        // leave blood as well.
        Make<Death_player>("driver").gameObject.AddComponent<SphereCollider>();
        // Water at the truck's position drops its health to 0 or below, pauses the game, shows the
        // end menu and leaves an explosion.
        Thing("Water", Vector3.zero);
        Open();
        Host.Run(0.1f);
        Assert.True(damage.health <= 0 && c.Pause && c.end_menu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.NotNull(GameObject.Find("Blood_man(Clone)"));
    }

    [Fact]
    public void ACoinRefillsAThirdOfTheTank()
    {
        Play();
        // The tank holds 250, so a coin adds 83, a third rounded down, to the 100 left.
        c.waterbarcurrent = 100;
        var sound = Make<AudioSource>("sndCoin");
        GameObject coin = Thing("coin", new Vector3(0, 0, 1));
        coin.AddComponent<Coin>();
        Open();
        Host.Run(0.1f);
        Assert.Equal(100 + 83, c.waterbarcurrent);
        Assert.True(coin == null && sound.isPlaying);
    }

    [Fact]
    public void CarDetectedHandsTheCarToControlAndItsLossBelowZeroEndsTheRun()
    {
        Play();
        c.button_ugon();
        // The radius-3 detector over the truck shows the ugon control and copies the truck's car
        // name and View[4] into Control. Moving the detector away hides ugon again.
        var detector = Thing("Car_detected", Vector3.zero, 3).AddComponent<Car_detected>();
        detector.control = c;
        detector.ugon = c.ugon;
        Open();
        Host.Run(0.1f);
        Cameras cams = level.truck.GetComponent<Cameras>();
        Assert.True(c.ugon.activeSelf);
        Assert.Equal(cams.name_car, c.name_car);
        Assert.Same(cams.View[4], c.View[4]);
        detector.transform.position = new Vector3(100, 0, 0);
        Host.Run(0.1f);
        Assert.False(c.ugon.activeSelf);
        detector.transform.position = Vector3.zero;
        Host.Run(0.1f);

        // Health below zero still ends the run with an explosion after the player has got out.
        damage.health = -1;
        Host.Frame();
        Assert.True(c.Pause && c.end_menu.activeSelf);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Empty(Host.Exceptions);
    }
}
