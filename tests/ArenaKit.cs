/*
 * Builds the car arena for the test classes that derive from it. BuildArena first writes the level
 * index and Car's statics. It then creates each object through SceneKit's helpers and wires it
 * into the FinderForPlayer, pPlayer, WeaponController, pSpawns and pAI fields. The protected
 * fields keep the parts a test changes before calling Open, and Enemy copies the enemy prefab to a
 * given point without the spawner.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car arena's level scene: FinderForPlayer with its HUD, win and lose screens, the player's car
/// PlayerCar0 (tagged Player) with its camera, ground sensor and gun, the spawners, and the ground.
/// The garage's choice reaches it through Car's statics and CurrentCar, as when the garage ran first.
/// </summary>
public abstract class ArenaKit : SceneKit
{
    protected FinderForPlayer finder;
    protected pPlayer car;
    protected Camera view;
    protected pSpawns spawns;
    protected GameObject enemyPrefab, ground;

    protected void BuildArena(int level = 0)
    {
        // Stored before any object exists; WinLoseTests expects level 2 to need 16 kills and level
        // 20 to be survival. The next line gives Car one-entry stat arrays with car 0 and weapon 0
        // chosen.
        PlayerPrefs.SetInt("LevelCurrent0", level);
        (Car.maxHealth, Car.maxSpeed, Car.maxSteer, Car.selectedCar, Car.selectedWeapon) = (new[] { 100f }, new[] { 100f }, new[] { 1f }, 0, 0);
        Make<AudioSource>("sndCoin");
        Make<AudioSource>("sndHealth");
        Make<AudioSource>("sndDamage");
        // DrivingTests switches this ground off to check that the car's speed stops changing once
        // its wheels leave it.
        ground = Go("ground");
        Sphere(ground, 500, true);

        finder = Make<FinderForPlayer>("Finder");
        finder.bandit = Make<Rigidbody>("bandit").gameObject;
        (finder.killStreak, finder.bulletInMag, finder.bestScoreText) = (Txt("kills"), Txt("bullets"), Txt("best", Go("bestPanel")));
        (finder.enemyHealthBar, finder.enemyHealth, finder.LoseFon) = (Make<Image>("enemyBar"), Go("enemyHealth"), Hidden("LoseFon"));
        (finder.stars, finder.activeStar, finder.disableStar) = (Many(3, i => Make<Image>("star" + i)), new Sprite(), new Sprite());
        (finder.rewardText, finder.parentBooster) = (Txt("reward"), Go("boosters"));
        // TimerB sits on the Text's object, where WinLoseTests reads the elapsed time, such as
        // 1:05.
        finder.timerMission = Make<Text>("TimerB").gameObject.AddComponent<TimerB>();
        GameObject badge = Go("badge");
        var ui = badge.AddComponent<BoosterUI>();
        (ui.icon, ui.timeText, ui.icons) = (Make<Image>("icon", badge), Txt("time", badge), Many(4, i => new Sprite()));
        finder.boosterPrefab = Prefab(badge);

        GameObject body = Hidden("PlayerCar0", null, "Player");
        finder.playerCars = new[] { body };
        Sphere(body, 1);
        body.AddComponent<Rigidbody>();
        GameObject cam = Go("cam", body);
        cam.AddComponent<AudioSource>();
        view = cam.AddComponent<Camera>();
        view.fieldOfView = 55;
        var weapons = body.AddComponent<WeaponController>();
        // arm and armRotator share one transform, and the gun is made its child.
        weapons.arm = weapons.armRotator = Go("arm", body).transform;
        weapons.weapons = new[] { Make<Weapon>("gun", weapons.arm) };
        weapons.weapons[0].weaponObject = Go("gunMesh", weapons.weapons[0]);
        // armor 1 and distanceFromCenter 5 follow; EnemyTests expects one ram of 10 to take the
        // armor from 1 to -9.
        car = body.AddComponent<pPlayer>();
        (car.cam, car.weaponController, car.armor, car.distanceFromCenter) = (cam, weapons, 1, 5);
        car.carInGround = Make<pCarInGround>("wheels", body);
        Sphere(car.carInGround.gameObject, 0.5f, true);
        (car.healthBar, car.fader, car.pause) = (Go("healthBar").transform, Hidden("fader"), Hidden("pause"));
        (car.win, car.lose, car.txtScore) = (Hidden("win"), Hidden("lose"), Txt("gold"));
        (car.fxfire, car.fxexp) = (Prefab(Go("Fx_fire")), Prefab(Go("Explosion")));
        (car.followObj, car.followObjW, car.lineWeapon) = (Go("follow"), Go("followW"), Make<LineRenderer>("line"));

        spawns = Make<pSpawns>("spawns");
        GameObject enemy = Go("enemy", null, "Bot");
        Sphere(enemy, 1);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<NavMeshAgent>();
        // With damageOnHit 10 and damageStayCar 5 set next, EnemyTests expects one ram to take the
        // car from 100 to 85 health.
        var ai = enemy.AddComponent<pAI>();
        (ai.speed, ai.reward, ai.damageOnHit, ai.damageStayCar) = (8, 10, 10, 5);
        (ai.render, ai.mainMaterial) = (Make<SkinnedMeshRenderer>("mesh", enemy), new[] { new Material() });
        GameObject rag = Go("ragdoll");
        rag.AddComponent<MaterialChanger>().meshObj = rag.AddComponent<SkinnedMeshRenderer>();
        ai.ragdoll = Prefab(rag);
        enemyPrefab = Prefab(enemy);
        (spawns.CarAI, spawns.Booster, spawns.timeDelay) = (new[] { enemyPrefab }, new[] { Prefab(Go("booster")) }, 1);
    }

    /// <summary>
    /// Instantiate returns Object, so the result is cast to GameObject before its pAI is taken;
    /// WinLoseTests puts 17 of these at z 40.
    /// </summary>
    protected pAI Enemy(Vector3 at) =>
        ((GameObject)Object.Instantiate(enemyPrefab, at, Quaternion.identity)).GetComponent<pAI>();
}
