/*
 * Exercises the car game through its scenes: GarageTests builds its own garage, and the other
 * classes build the arena from ArenaKit. Each test builds objects, calls Open, steps the game with
 * Host.Frame or Host.Run, then checks fields, UI text and PlayerPrefs keys. Objects added after
 * the first Open get another Open before time is run for them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : SceneKit
{
    MagCars garage;

    void Build(int scores)
    {
        PlayerPrefs.SetInt("SCORES", scores);
        Make<AudioSource>("SndCoin");
        // Tags weapon1 to weapon5 let the weapon test count which gun object is showing.
        for (int w = 1; w <= 5; w++) Go("gun" + w, null, "weapon" + w).AddComponent<MeshRenderer>();
        garage = Make<MagCars>("garage");
        garage.cameraMag = Go("cameraMag").transform;
        garage.mcars = Many(4, i => Make<MagCar>("car" + i));
        (garage.healthCar, garage.speedCar, garage.steerCar) = (new[] { 100f, 120, 140, 160 }, new[] { 100f, 110, 120, 130 }, new[] { 1f, 2, 3, 4 });
        (garage.healthSlider, garage.speedSlider, garage.steerSlider) = (Make<Slider>("health"), Make<Slider>("speed"), Make<Slider>("steer"));
        (garage.damageSlider, garage.rangeSlider, garage.reloadSlider) = (Make<Slider>("damage"), Make<Slider>("range"), Make<Slider>("reload"));
        (garage.damageWeapon, garage.rangeWeapon, garage.reloadWeapon) = (new float[5], new float[5], new float[5]);
        (garage.countWeapons, garage.weaponsCost, garage.sp, garage.dx) = (5, new[] { 0f, 100, 200, 300, 400 }, 6, 3);
        (garage.txtNameArray, garage.txtNameWeapons) = (Many(4, i => "car " + i), Many(5, i => "gun " + i));
        (garage.btnBuy, garage.btnSelect, garage.txtCost, garage.txtTextCost) = (Go("buy"), Go("select"), Go("cost"), Txt("costText"));
        (garage.btnBuyW, garage.btnSelectW, garage.txtCostW, garage.txtTextCostW) = (Go("buyW"), Go("selectW"), Go("costW"), Txt("costTextW"));
        (garage.txtsc, garage.txtscW, garage.txtTextMoney) = (Go("selected"), Go("selectedW"), Txt("money"));
        (garage.txtName, garage.txtNameW) = (Txt("name").gameObject, Txt("nameW").gameObject);
        (garage.carsStats, garage.weaponStats) = (Go("carStats"), Go("weaponStats"));
        Open();
        Host.Frame();
    }

    [Fact]
    public void CarsCostFrom100Up17PercentRoundedDownTo50AndBuyingNeedsTheScores()
    {
        Build(120);
        // Each price is 100 raised 17 percent per car, rounded down to a multiple of 50: car 3
        // gives 100 × 1.17³ ≈ 160, so 150.
        Assert.Equal(new[] { 100f, 100, 100, 150 }, garage.carsCosts);
        Assert.Equal(100f, garage.healthSlider.value);
        // This Prev comes before cars is set; only the next one is checked, and it wraps car 0 to
        // car 3.
        garage.Prev();
        garage.cars = true;
        garage.Prev();
        Assert.Equal(3, garage.indSelectedCar);
        Assert.Equal(160f, garage.healthSlider.value);
        // Car 3 costs 150 against 120 held, so nothing is spent; two Next calls then wrap 3
        // through 0 to 1.
        garage.Buy();
        Assert.Equal(120, PlayerPrefs.GetInt("SCORES"));
        garage.Next();
        garage.Next();
        Assert.Equal(1, garage.indSelectedCar);
        Host.Run(2f);
        Assert.InRange(garage.cameraMag.position.x, garage.vx - 1, garage.vx + 1);
        Assert.Equal("car 1", garage.txtName.GetComponent<Text>().text);
        Assert.True(garage.btnBuy.activeSelf);
        Assert.Equal("100", garage.txtTextCost.text);
        // Car 1 costs 100, leaving 20, and becomes the owned and current car.
        garage.Buy();
        Assert.Equal(20, PlayerPrefs.GetInt("SCORES"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCar"));
        Assert.Equal(1, Car.selectedCar);
    }

    [Fact]
    public void WeaponsWrapAndABoughtWeaponIsSelectedAndShownAlone()
    {
        Build(350);
        // false turns the arrows to weapons; Prev wraps weapon 0 to 4, whose object is tagged
        // weapon5.
        garage.SelectStats(false);
        garage.Prev();
        Assert.Equal(4, garage.indSelectedWeapon);
        Assert.True(GameObject.FindGameObjectsWithTag("weapon5").Length == 1 && GameObject.FindGameObjectsWithTag("weapon1").Length == 0);
        // Weapon 4 costs 400 against 350, so nothing is bought; weapon 3 at 300 then leaves 50.
        garage.Buy();
        Assert.Equal(350, PlayerPrefs.GetInt("SCORES"));
        garage.Prev();
        garage.Buy();
        Assert.Equal(50, PlayerPrefs.GetInt("SCORES"));
        Assert.Equal(1, PlayerPrefs.GetInt("weaponST3"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentWeapon"));
        garage.Next();
        garage.Next();
        Assert.Equal(0, garage.indSelectedWeapon);
    }
}

public class DrivingTests : ArenaKit
{
    [Fact]
    public void TheJoystickDrivesTheCarForwardOnlyOnTheGroundAndTheViewWidensWithSpeed()
    {
        BuildArena();
        var shadow = Make<pShadow>("shadow");
        shadow.player = car.transform;
        // RandomStart puts the car on one of the StartPoints at x 10 and 11.
        for (int i = 0; i < 2; i++) Go("start" + i, null, "StartPoint").transform.position = new Vector3(10 + i, 0, 0);
        finder.gameObject.AddComponent<RandomStart>();
        Open();
        Host.Frame();
        Assert.InRange(car.transform.position.x, 10, 11);
        Host.Axis("Vertical", 1);
        finder.SetMove(true);
        Host.Run(1f);
        Rigidbody rb = car.GetComponent<Rigidbody>();
        // A second of forward joystick sends the car along negative x faster than 5 and widens the
        // view past 55.
        Assert.True(rb.velocity.x < -5);
        Assert.True(view.fieldOfView > 55);
        // The camera keeps 17 units along x from the car, and the shadow keeps the car's x.
        Assert.Equal(car.transform.position.x + 17, view.transform.position.x, 3);
        Assert.Equal(car.transform.position.x, shadow.transform.position.x, 3);

        ground.SetActive(false);
        // Once the wheels have left the ground, the velocity must stay exactly as it was.
        Host.Run(0.1f);
        Vector3 v = rb.velocity;
        Host.Run(0.5f);
        Assert.Equal(v, rb.velocity);
    }

    [Fact]
    public void ButtonsBrakeReverseAndTurnTheCar()
    {
        BuildArena();
        Open();
        Host.Frame();
        Rigidbody rb = car.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(0, 0, 10);
        finder.SetKX(true);
        Host.Run(0.4f);
        // Braking cuts a speed of 10 along z below 3 in 0.4 seconds; reverse then takes it past
        // -1.
        Assert.True(rb.velocity.z < 3);
        finder.SetKX(false);
        finder.SetKD(true);
        Host.Run(0.5f);
        Assert.True(rb.velocity.z < -1);
        finder.SetKD(false);
        Host.Axis("Vertical", -1);
        finder.SetMove(true);
        Host.Run(0.5f);
        // Backward joystick turns the car to a yaw between 5 and 180 degrees.
        Assert.True(car.transform.eulerAngles.y > 5 && car.transform.eulerAngles.y < 180);
    }

    [Fact]
    public void AtAWallATargetBehindCutsTheThrottleOnlyUntilTheCarLeavesIt()
    {
        BuildArena();
        GameObject wall = Go("wall", null, "Wall");
        Sphere(wall, 1, true);
        Open();
        // A target behind while touching the wall gives reverse (KRev) without throttle (KU);
        // moving the wall away swaps them back.
        Host.Axis("Horizontal", -1);
        finder.SetMove(true);
        Host.Run(0.1f);
        Assert.True(car.KRev && !car.KU);
        wall.transform.position = new Vector3(0, 0, 100);
        Host.Run(0.1f);
        Assert.True(car.KU && !car.KRev);
    }
}

public class EnemyTests : ArenaKit
{
    [Fact]
    public void EnemiesSpawn47To70AwayUnderTheCapWithABooster()
    {
        // Level 3 caps the scene at 16 bots.
        BuildArena(3);
        GameObject[] points = Many(3, i => Go("spawn" + i, null, "Spawn"));
        for (int i = 0; i < 3; i++)
        {
            // Only the point at x 60 lies 47 to 70 from the car, so the one enemy and its booster,
            // 3 units up, come from there.
            points[i].transform.position = new Vector3(new[] { 30f, 60, 90 }[i], 0, 0);
            points[i].AddComponent<MeshRenderer>();
            points[i].AddComponent<pSpawn>();
        }
        Open();
        Host.Frame();
        Assert.Equal(16, spawns.maxBotOnScene);
        Host.Run(0.2f);
        pAI[] enemies = Object.FindObjectsOfType<pAI>();
        Assert.Single(enemies);
        Assert.Equal(new Vector3(60, 3, 0), GameObject.Find("booster(Clone)").transform.position);
        // At the cap, 1.5 seconds with a 1-second delay add no bot.
        spawns.currentBotOnScene = 16;
        Host.Run(1.5f);
        Assert.Single(Object.FindObjectsOfType<pAI>());
    }

    [Fact]
    public void SpawnedEnemiesChaseAndRamThroughArmorMoreWhenTheCarIsSlowAndDieIntoGoldAndAKill()
    {
        BuildArena();
        var detect = Make<pAIDetect>("detect");
        Sphere(detect.gameObject, 50, true);
        GameObject point = Go("spawnPoint", null, "Spawn");
        point.transform.position = new Vector3(0, 0, 50);
        point.AddComponent<pSpawn>();
        Sphere(point, 1, true);
        spawns.timeDelay = 3;
        Open();
        Host.Run(0.5f);
        Assert.True(point.GetComponent<pSpawn>().on);
        pAI enemy = Object.FindObjectOfType<pAI>();
        Assert.True(enemy.transform.position.z < 50);
        Host.Run(6f);
        // One ram costs 10 on hit plus 5 for staying, leaving 85 health, and takes the armor to 1
        // - 10 = -9; three seconds later a second ram leaves 70.
        Assert.Equal(100 - 10 - 5f, car.health);
        Assert.Equal(1 - 10f, car.armor);
        Assert.Equal(50f, enemy.health);
        Host.Run(3f);
        Assert.Equal(100 - 2 * (10 + 5f), car.health);

        int gold = car.scores, bots = spawns.currentBotOnScene;
        // Zero health destroys the bot on the next frame, pays 6 to 9 gold, counts a kill, lowers
        // the bot count and leaves a ragdoll.
        enemy.health = 0;
        Host.Frame();
        Assert.True(enemy == null);
        Assert.InRange(car.scores - gold, 6, 9);
        Assert.Equal(1, finder.currentKills);
        Assert.Equal(bots - 1, spawns.currentBotOnScene);
        Assert.NotNull(Object.FindObjectOfType<MaterialChanger>());
    }
}

public class WinLoseTests : ArenaKit
{
    [Fact]
    public void KillsNeededByLevelAndAWinGivesStarsRewardAndProgress()
    {
        // Levels 0 to 4 need 5, 5, 16, 21 and 32 kills; Host.Reset runs before each build.
        Assert.Equal(new[] { 5, 5, 16, 21, 32 }, Enumerable.Range(0, 5).Select(l =>
        {
            Host.Reset();
            BuildArena(l);
            Open();
            return finder.needKills;
        }));
        Host.Reset();
        // Level 2 was the last ended, so the win raises LevelEnded0 to 3.
        PlayerPrefs.SetInt("LevelEnded0", 2);
        BuildArena(2);
        var panel = Hidden("winPanel").AddComponent<pLoseBT>();
        (panel.txtBT, panel.txtYT) = (Txt("bt"), Txt("yt"));
        car.win = panel.gameObject;
        Open();
        Host.Run(65f);
        Assert.Equal("1:05", finder.timerMission.GetComponent<Text>().text);
        Assert.Equal("0/16", finder.killStreak.text);
        // Seventeen bots and a player's grenade of radius 5 and energy 1000 at z 40, started by a
        // second Open; 17 kills pass the 16 needed.
        for (int i = 0; i < 17; i++) Enemy(new Vector3(0, 0, 40));
        var blast = Make<WGranade>("blast");
        blast.transform.position = new Vector3(0, 0, 40);
        (blast.byPlayer, blast.radius, blast.energy) = (true, 5, 1000);
        Open();
        Host.Run(2.1f);
        Assert.Equal(17, finder.currentKills);
        // A win gives three stars, reward 60, three stars saved as lvl0_3, the panel with time
        // stopped, and 250 more in SCORES than the car's gold.
        Assert.Equal(new[] { finder.activeStar, finder.activeStar, finder.activeStar }, finder.stars.Select(s => s.sprite));
        Assert.Equal("60", finder.rewardText.text);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelEnded0"));
        Assert.Equal(3, PlayerPrefs.GetInt("lvl0_3"));
        Assert.True(panel.gameObject.activeSelf && Time.timeScale == 0);
        Assert.Equal(car.scores + 250, PlayerPrefs.GetInt("SCORES"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountTry"));
        int s = finder.timerMission.s;
        // Minutes and zero-padded seconds from the timer's s: 67 gives 1:07.
        Assert.Equal($"BEST TIME: {s / 60}:{s % 60:00}", panel.txtYT.text);
        finder.LoadLevelNext("Level");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent0"));
    }

    [Fact]
    public void DeathSlowsTimeThenLosesAndSurvivalKeepsTheBestScore()
    {
        // Level 20 is survival; the Lose screen hides the hud when it is enabled.
        BuildArena(20);
        var hide = Hidden("Lose").AddComponent<HideObjectsOnEnable>();
        hide.gos = new[] { Go("hud") };
        car.lose = hide.gameObject;
        Open();
        Host.Frame();
        Assert.True(finder.isSurvival);
        finder.currentKills = 7;
        Host.Frame();
        Assert.Equal(7, PlayerPrefs.GetInt("BestScore"));
        car.health = 0;
        Host.Frame();
        Assert.True(finder.LoseFon.activeSelf);
        // Death shows LoseFon and slows time to 0.4; the lose screen is still hidden after 4
        // seconds, is shown after 1.5 more, and then time stops.
        Assert.Equal(0.4f, Time.timeScale);
        Host.Run(4f);
        Assert.False(car.lose.activeSelf);
        Host.Run(1.5f);
        Assert.True(car.lose.activeSelf && !hide.gos[0].activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }
}

public class PickupTests : ArenaKit
{
    /// <summary>
    /// A 0.5-radius trigger sphere at the given point.
    /// </summary>
    GameObject Pickup(string name, Vector3 at)
    {
        GameObject g = Go(name);
        g.transform.position = at;
        Sphere(g, 0.5f, true);
        return g;
    }

    [Fact]
    public void CoinHealthAndPropsScoreOnceWithFloatingText()
    {
        BuildArena();
        var text = Go("scoreText").AddComponent<pScoreText>();
        text.t = 1;
        GameObject floating = Prefab(text.gameObject);
        Pickup("coin", new Vector3(0, 0, 1)).AddComponent<pCoin>().text = floating;
        Pickup("health", new Vector3(0, -1.5f, -1)).AddComponent<pHealth>();
        GameObject prop = Go("prop");
        prop.transform.position = new Vector3(1, 0, 0);
        Sphere(prop, 0.5f);
        prop.AddComponent<Rigidbody>();
        prop.AddComponent<RBOnCollision>().txtScore = floating;
        Open();
        Host.Frame();
        car.health = 50;
        Host.Run(0.1f);
        // The coin and the prop score one each, and the pack lifts health from 50 to 75; each
        // score leaves a floating text, gone 1.1 seconds later.
        Assert.Equal(2, car.scores);
        Assert.Equal(75f, car.health);
        Assert.Equal(10f, prop.GetComponent<Rigidbody>().mass);
        Assert.Null(GameObject.Find("coin"));
        Assert.Equal(2, Object.FindObjectsOfType<pScoreText>().Length);
        Host.Run(1.1f);
        Assert.Empty(Object.FindObjectsOfType<pScoreText>());
    }

    [Fact]
    public void ABoosterWorksForItsTimeThenIsUndone()
    {
        BuildArena();
        var boost = Pickup("speed", new Vector3(0, 0, 1)).AddComponent<GiveSomeBoost>();
        (boost.boostType, boost.timeDuration) = (1, 2);
        var armor = Pickup("armor", new Vector3(0, 0, -1)).AddComponent<GiveSomeBoost>();
        (armor.boostType, armor.timeDuration) = (3, 2);
        Open();
        Host.Frame();
        float speed = car.speedMov;
        Host.Run(0.1f);
        // The speed booster adds 10000 and the armor booster sets 100, each with a badge; a
        // 2-second boost shows 1 after 0.1 seconds.
        Assert.Equal(speed + 10000, car.speedMov);
        Assert.Equal(100f, car.armor);
        BoosterUI[] badges = finder.parentBooster.GetComponentsInChildren<BoosterUI>();
        Assert.Equal(2, badges.Length);
        Assert.Equal("1", badges[0].timeText.text);
        var again = Pickup("speed2", new Vector3(0, 0, 1)).AddComponent<GiveSomeBoost>();
        (again.boostType, again.timeDuration) = (1, 2);
        Open();
        Host.Run(0.1f);
        // A second speed pickup during the first does not add again; 2.1 seconds later speed,
        // armor and badges are all back.
        Assert.Equal(speed + 10000, car.speedMov);
        Host.Run(2.1f);
        Assert.Equal(speed, car.speedMov);
        Assert.Equal(1f, car.armor);
        Assert.Empty(finder.parentBooster.GetComponentsInChildren<BoosterUI>());
    }
}
