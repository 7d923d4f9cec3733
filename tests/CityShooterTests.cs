/*
 * Drives the city shooter's play scene through its game manager, shop, weapon controller and bots,
 * then asserts on game objects, PlayerPrefs and time scale after simulated frames. Each class
 * builds the city from the shared kit, whose gm, pc, wc, cc, shop, sight and botPrefab fields the
 * tests read after BuildCity and Open. Money, ammo and level progress move between the scene and
 * PlayerPrefs, so several tests read keys such as Score0, w10, w70 and LevelEnded0 to check what a
 * scene saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaySceneStartTests : CityKit
{
    Material sky = new Material();

    /// <summary>
    /// Sets up the start script with two locations before the city; only the second one carries a
    /// skybox.
    /// </summary>
    void BuildPlayScene()
    {
        var init = Make<InitScene>("InitScene");
        init.locationData = new[]
        {
            new LocationData { levelPrefab = Prefab(Go("city")) },
            new LocationData { levelPrefab = Prefab(Go("desert")), skybox = sky },
        };
        BuildCity();
        Open();
    }

    [Fact]
    public void LocationAndSkyboxThenTheTutorialTwiceThenStraightToTheShop()
    {
        // A saved location of 5 lies beyond both entries, yet the test expects the desert prefab
        // and its skybox.
        PlayerPrefs.SetInt("Location", 5);
        Host.Scene("Play", BuildPlayScene);
        Host.Load("Play");
        Host.Frame();
        Assert.NotNull(GameObject.Find("desert(Clone)"));
        Assert.Same(sky, RenderSettings.skybox);
        Assert.True(gm.tutor.activeSelf && !gm.SHOP.activeSelf);
        // Replay is given two frames to take effect. The tutorial shows on the first two runs, and
        // the third run opens the shop directly with time stopped.
        gm.Replay();
        Host.Frame();
        Host.Frame();
        Assert.True(gm.tutor.activeSelf && !gm.SHOP.activeSelf);
        gm.Replay();
        Host.Frame();
        Host.Frame();
        Assert.True(!gm.tutor.activeSelf && gm.GAME.activeSelf && gm.SHOP.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // The shop starts with the player's money and the weapons' current magazine counts copied
        // in.
        Assert.Equal(pc.money, shop.money);
        Assert.Equal(wc.weapons[3].bulletsMag, shop.mags[3]);
    }

    [Fact]
    public void TutorialPagesMoveTheCameraAndThePageAfterTheLastOpensTheShop()
    {
        BuildPlayScene();
        Host.Frame();
        // Each tutorial page points the camera at its own target. Page 4 comes after the last
        // page, so it opens the shop and moves the camera to view 5.
        gm.nexttutor(1);
        Assert.True(gm.tutorl[1].activeSelf && !gm.tutorl[0].activeSelf);
        Assert.Same(gm.tutortarget[1].transform, cc.my_camera.target);
        gm.nexttutor(4);
        Assert.True(gm.SHOP.activeSelf);
        Assert.Same(cc.View[5].transform, cc.my_camera.target);
    }

    [Fact]
    public void ShopBuysMagazinesWithMoneyAndClosingSavesThem()
    {
        BuildPlayScene();
        Host.Frame();
        gm.nexttutor(4);
        // With one round left, buying magazines for weapon 0 costs 100 of the 500, raises its
        // spare magazines to 4 and refills the magazine to 5.
        wc.weapons[0].bulletsInMag = 1;
        shop.Buy(0);
        Assert.Equal(400, pc.money);
        Assert.Equal(4, wc.weapons[0].bulletsMag);
        Assert.Equal(5, wc.weapons[0].bulletsInMag);
        // The purchase for weapon 6 does not go through: money stays at 400 and its magazines stay
        // at 3.
        shop.Buy(6);
        Assert.Equal(400, pc.money);
        Assert.Equal(3, wc.weapons[6].bulletsMag);
        // Closing the shop shows the joystick canvas again and saves weapon 0's magazine count
        // under w10.
        gm.CloseShop();
        Assert.False(gm.SHOP.activeSelf);
        Assert.True(gm.joy1.GetComponent<Canvas>().enabled);
        Assert.Equal(4, PlayerPrefs.GetInt("w10"));
    }
}

public class PlayerWeaponTests : CityKit
{
    /// <summary>
    /// Builds a bot-tagged collider with a Player marked as a bot; the tests expect its health to
    /// start at 100.
    /// </summary>
    Player Target(string name, Vector3 at)
    {
        GameObject g = Go(name, null, "bot");
        g.transform.position = at;
        Sphere(g, 0.5f);
        Player p = g.AddComponent<Player>();
        p.isBot = true;
        return p;
    }

    [Fact]
    public void AShotHurtsTheNearestTrackedBotSpendsARoundAndRaisesAggression()
    {
        BuildCity();
        // near sits about 7.1 units away at (5, 0, 5) and ahead 12 units straight in front; two
        // frames let the sight list pick up both.
        Player near = Target("near", new Vector3(5, 0, 5)), ahead = Target("ahead", new Vector3(0, 0, 12));
        Open();
        Host.Frame();
        Host.Frame();
        Assert.Equal(2, sight.enemy.Count);
        wc.SetFire(true);
        Host.Frame();
        wc.SetFire(false);
        Host.Run(0.2f);
        // Only the nearest tracked bot loses between 8 and 10 health. The magazine drops from 5 to
        // 4, and the single shot raises aggression to 1.
        Assert.InRange(near.health, 100 - 10f, 100 - 8f);
        Assert.Equal(100f, ahead.health);
        Assert.Equal(4, wc.weapons[0].bulletsInMag);
        Assert.Equal(1, cc.aggression);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AfterTheOnlyTrackedBotIsKilledTheNextShotGoesStraightAhead()
    {
        BuildCity();
        Player far = Target("far", new Vector3(0, 0, 30));
        Open();
        Host.Frame();
        // The bot spawned next to the player becomes the only tracked enemy, while far at 30 units
        // is not in the sight list.
        var bot = (GameObject)Object.Instantiate(botPrefab, new Vector3(5, 0, 5), Quaternion.identity);
        Host.Frame();
        Assert.Single(sight.enemy);
        // Once the tracked bot dies, the next shot is expected to travel straight ahead and hit
        // far, and the weapon to be ready to fire again.
        bot.GetComponent<Player>().health = 0;
        Host.Frame();
        wc.SetFire(true);
        Host.Frame();
        wc.SetFire(false);
        Host.Run(0.2f);
        Assert.True(far.health < 100);
        Assert.True(wc.weapons[0].canFire);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheLastRoundReloadsFromASpareAnEmptyGunClicksAndType2ThrowsAGrenade()
    {
        BuildCity();
        // Weapon 1 gets no spare magazines, so firing it later can only play its recharge sound.
        wc.weapons[1].bulletsMag = 0;
        Open();
        Host.Frame();
        Weapon gun = wc.weapons[0];
        // Firing the last round triggers a reload within 0.6 seconds: spare magazines drop to 2
        // and the magazine refills to 5.
        gun.bulletsInMag = 1;
        wc.SetFire(true);
        Host.Run(0.6f);
        wc.SetFire(false);
        Assert.Equal(2, gun.bulletsMag);
        Assert.Equal(5, gun.bulletsInMag);

        wc.ChangeWeaponTo(1);
        wc.weapons[1].soundRecharge = new AudioClip();
        wc.Fire();
        Assert.Same(wc.weapons[1].soundRecharge, wc.weapons[1].GetComponent<AudioSource>().clip);
        Assert.True(wc.weapons[1].GetComponent<AudioSource>().isPlaying);

        wc.ChangeWeaponTo(2);
        // Weapon 2 throws a grenade marked as the player's, with energy 8, spawned 3 units from
        // the weapon.
        wc.Fire();
        WGranade granade = Object.FindObjectOfType<WGranade>();
        Assert.True(granade.byPlayer);
        Assert.Equal(8f, granade.energy);
        Assert.Equal(3f, Vector3.Distance(granade.transform.position, wc.weapons[2].transform.position), 3);
    }
}

public class BotTests : CityKit
{
    [Fact]
    public void WaveBotsSpawnAroundThePlayerEveryDelayUpToTheCap()
    {
        // Wave spawning is switched on with a one-second delay, so the first bot appears within
        // 1.1 seconds, about 20 units from the player.
        BuildCity();
        (gm.MakeBotArroundPlayer, gm.botAddDelay) = (true, 1);
        Open();
        Host.Run(1.1f);
        BotController first = Object.FindObjectOfType<BotController>();
        Assert.NotNull(first);
        Assert.InRange(Vector3.Distance(first.transform.position, pc.transform.position), 19f, 20.01f);
        // Four seconds later the count has stopped at 3, and the first bot has moved closer than
        // 19 units.
        Host.Run(4f);
        Assert.Equal(3, gm.botNum);
        Assert.Equal(3, Object.FindObjectsOfType<BotController>().Length);
        Assert.True(Vector3.Distance(first.transform.position, pc.transform.position) < 19);
    }

    [Fact]
    public void ABotCloseByShootsThePlayerUnlessInACarAndDiesIntoMoneyCoinAndRagdoll()
    {
        BuildCity();
        Open();
        Host.Frame();
        var bot = ((GameObject)Object.Instantiate(botPrefab, new Vector3(0, 0, 5), Quaternion.identity)).GetComponent<BotController>();
        // With the in-car button shown, the bot reaches state 1, but the player's health stays at
        // 2000 until the button is hidden.
        cc.by_auto_btn.SetActive(true);
        Host.Run(2f);
        Assert.Equal(1, bot.state);
        Assert.Equal(2000f, player.health);
        cc.by_auto_btn.SetActive(false);
        Host.Run(4f);
        Assert.True(player.health < 2000);

        int money = pc.money;
        // The material is read before death so the ragdoll can be checked for the same skin.
        Material skin = bot.meshObj.material;
        // One death adds a kill, brings the bot count back to 0, pays between 10 and 49 and drops
        // a coin.
        bot.GetComponent<Player>().health = 0;
        Host.Frame();
        Assert.True(bot == null);
        Assert.Equal(1, pc.mission_Kills);
        Assert.Equal(0, gm.botNum);
        Assert.InRange(pc.money - money, 10, 49);
        Assert.NotNull(GameObject.Find("COIN(Clone)"));
        Assert.Same(skin, Object.FindObjectOfType<MaterialChanger>().meshObj.material);
    }

    [Fact]
    public void ACarThatHitsABotKillsItOnce()
    {
        BuildCity();
        Open();
        Host.Frame();
        Object.Instantiate(botPrefab, new Vector3(0, 0, 30), Quaternion.identity);
        // An object named collider plays the car, and Open runs again so the newly added trigger
        // takes part.
        GameObject car = Go("collider");
        car.transform.position = new Vector3(0, 0, 29);
        Sphere(car, 1, true);
        Open();
        Host.Run(0.1f);
        // The bot dies and is counted exactly once, even though the trigger overlaps it for
        // several frames.
        Assert.Null(Object.FindObjectOfType<BotController>());
        Assert.Equal(1, pc.mission_Kills);
        Assert.Equal(0, gm.botNum);
    }

    [Fact]
    public void AKilledWaveCountsDownToTheNextAndTheBossComesOnceAtTheLastAndHPBarsScale()
    {
        BuildCity();
        GameObject bossBot = Bot();
        bossBot.name = "boss";
        var boss = Make<botIsBosHitler>("bossSpawner");
        (boss.bot, boss.makeNewBots) = (Prefab(bossBot), true);
        (gm.MakeBotArroundPlayer, gm.botAddDelay, gm.botInWave, gm.botmulti) = (true, 1, 2, 2);
        (gm.waveNumber, gm.waveMAX, gm.time2newWave, gm.cupoftime) = (2, 3, 3, 5);
        var bar = Make<BotHPBar>("bar");
        (bar.bot, bar.camTrf) = (Make<Player>("target", bar), bar.transform);
        (bar.rend, bar.redBar, bar.whiteBar) = (bar.gameObject.AddComponent<MeshRenderer>(), Go("red", bar).transform, Go("white", bar).transform);
        (bar.bot.isBot, bar.bot.health) = (true, 100);
        Open();
        // The waves are set to 2 bots each, with the current wave 2 of a maximum 3 and a
        // one-second spawn delay. After 2.5 seconds of spawning, every bot is killed.
        Host.Run(2.5f);
        foreach (BotController b in Object.FindObjectsOfType<BotController>()) b.GetComponent<Player>().health = 0;
        Host.Run(1f);
        // A cleared wave shows the next-wave panel, which counts down from time2newWave 3 and
        // reads 2 one second later.
        Assert.True(gm.endwave && gm.Nextwave.activeSelf);
        Assert.Equal("2", gm.nextwavetext.text);
        Assert.Null(Object.FindObjectOfType<BotController>());
        Host.Run(3f);
        // Wave 3 starts three seconds later. botInWave doubles by botmulti from 2 to 4, and
        // time2newWave takes cupoftime 5. Because 3 is waveMAX, the boss spawner fires once and
        // turns off makeNewBots.
        Assert.Equal(3, gm.waveNumber);
        Assert.True(!gm.endwave && !gm.Nextwave.activeSelf);
        Assert.Equal((4, 5f), (gm.botInWave, gm.time2newWave));
        Assert.NotNull(GameObject.Find("boss(Clone)"));
        Assert.False(boss.makeNewBots);
        Host.Run(2f);
        Assert.Single(Object.FindObjectsOfType<BotController>(), b => b.name == "boss(Clone)");

        // At 30 of 100 health, the red bar scales to 0.3 and the white bar to the remaining 0.7.
        bar.bot.health = 30;
        Host.Frame();
        Assert.Equal(0.3f, bar.redBar.localScale.x, 3);
        Assert.Equal(0.7f, bar.whiteBar.localScale.x, 3);
    }
}

public class PlayerHealthTests : CityKit
{
    [Fact]
    public void AHealthPackHealsUpTo2000WithAGreenFlash()
    {
        BuildCity();
        Open();
        Host.Frame();
        // At 1900, a pack adding 500 is capped at 2000. The pack is consumed, the fade turns green
        // and the pack sound plays.
        player.health = 1900;
        var pack = Make<HealthPack>("medkit");
        pack.addH = 500;
        Sphere(pack.gameObject, 0.5f, true);
        Open();
        Host.Run(0.1f);
        Assert.Equal(2000f, player.health);
        Assert.True(pack == null);
        Assert.Equal(0.85f, Object.FindObjectOfType<fader>().coloroffade.g);
        Assert.True(GameObject.Find("sndHealthPack").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void DeathCosts300ShowsTheLoseScreenAndReplays()
    {
        // Registering the city as the Play scene lets the death replay reload it.
        Host.Scene("Play", () => { BuildCity(); Open(); });
        Host.Load("Play");
        Host.Frame();
        PlayerController first = pc;
        player.health = 0;
        Host.Frame();
        Assert.True(first == null);
        // Dying takes 300 from the starting 500, restores time scale 1 and reloads Play.
        Assert.Equal(200, PlayerPrefs.GetInt("Score0"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Play", Application.loadedLevelName);
    }

    [Fact]
    public void ReachingTheTargetOfTheFurthestLevelWinsAndOpensTheNext()
    {
        BuildCity();
        // Current and ended level are both 2, so this is the furthest level reached, and winning
        // raises LevelEnded0 to 3.
        PlayerPrefs.SetInt("LevelCurrent0", 2);
        PlayerPrefs.SetInt("LevelEnded0", 2);
        Open();
        Host.Frame();
        (pc.missionFlag_Distance, pc.mission_Target) = (true, new Vector3(1, 0, 0));
        // A target one unit away is reached within 0.2 seconds, which shows the win screen and
        // stops time.
        Host.Run(0.2f);
        Assert.True(gm.ScreenWin.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelEnded0"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score0"));
    }

    [Fact]
    public void PauseStopsLivingUnitsAndTheMenuSavesAmmoAndMoney()
    {
        BuildCity();
        Open();
        Host.Frame();
        var bot = ((GameObject)Object.Instantiate(botPrefab, new Vector3(0, 0, 30), Quaternion.identity)).GetComponent<BotController>();
        Host.Frame();
        // SetPause(false) pauses: the player and the bot stop, the second joystick canvas hides
        // and time scale is 0. SetPause(true) undoes all three.
        gm.SetPause(false);
        Assert.False(pc.isActive || bot.isActive);
        Assert.False(gm.joy2.GetComponent<Canvas>().enabled);
        Assert.Equal(0f, Time.timeScale);
        gm.SetPause(true);
        Assert.True(pc.isActive && bot.isActive && gm.joy2.GetComponent<Canvas>().enabled);
        Assert.Equal(1f, Time.timeScale);

        // Going to the menu saves weapon 6's 3 magazines under w70 and the money under Score0. It
        // also sets levels to 1, the flag the level menu reads to open its list.
        gm.LoadMenu();
        Host.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("w70"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score0"));
        Assert.Equal(1, PlayerPrefs.GetInt("levels"));
        Assert.Equal("Screen1", Application.loadedLevelName);
    }
}
