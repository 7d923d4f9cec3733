/*
 * Builds the city shooter's play scene for the tests that derive from it. BuildCity creates the
 * Control first, then the player object with its weapons, aim trigger and PlayerController. Next
 * comes GameController, which is given the player, controller and weapons, and finally the Shop
 * and the bot prefab. Gun and Bot are reused for the player's seven guns and the bot's four, and
 * the fields keep each part for tests to change before the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The city shooter's play scene (scene 1): the player (FPSController) with seven weapons and an
/// aim trigger, GameController with its screens and joysticks, the ammo Shop, the hit fader and the
/// sounds. The scene's Control holds the car state the shooter reads (by_auto_btn, status, camera
/// views); it is disabled here, since the fire mission it would run is the fire-truck game's.
/// </summary>
public abstract class CityKit : SceneKit
{
    protected Control cc;
    protected PlayerController pc;
    protected Player player;
    protected WeaponController wc;
    protected aim sight;
    protected GameController gm;
    protected Shop shop;
    protected GameObject botPrefab;

    /// <summary>
    /// Every gun gets a sound source, a mesh child and the same stats: energy 8, range 100, 3 of 5
    /// rounds loaded, 0.1 seconds between shots and 0.4 to reload; type is 1 unless given.
    /// </summary>
    protected Weapon Gun(string name, Component parent, bool isBot, int type = 1)
    {
        var w = Make<Weapon>(name, parent);
        w.gameObject.AddComponent<AudioSource>();
        w.weaponObject = Go(name + "Mesh", w);
        (w.isBot, w.weaponType, w.energy, w.range) = (isBot, type, 8, 100);
        (w.bulletsMag, w.bulletsMagSize, w.shootDelay, w.rechargeDelay) = (3, 5, 0.1f, 0.4f);
        return w;
    }

    protected void BuildCity()
    {
        cc = Make<Control>("Control");
        cc.enabled = false;
        cc.by_auto_btn = Hidden("by_auto_btn");
        cc.my_camera = Make<Cam>("CameraRig");
        cc.View = Many(7, i => Go("view" + i));
        // The camera rig follows the fourth of the seven views.
        cc.my_camera.target = cc.View[3].transform;
        (cc.scoretext, cc.scoretext2) = (Txt("score"), Txt("score2"));
        Make<Image>("fader").gameObject.AddComponent<fader>().speed = 1;
        Make<AudioSource>("sndDie");
        Make<AudioSource>("sndHealthPack");

        GameObject fps = Go("FPSController", null, "Player");
        Sphere(fps, 0.5f);
        player = fps.AddComponent<Player>();
        wc = fps.AddComponent<WeaponController>();
        wc.arm = Go("arm", fps).transform;
        wc.armRotator = wc.arm;
        sight = Make<aim>("aim", fps);
        Sphere(sight.gameObject, 15, true);
        // The third gun, w3, is type 2 and the only one given a bullet prefab, a grenade with a
        // 2-second delay.
        wc.weapons = Many(7, i => Gun("w" + (i + 1), wc.arm, false, i == 2 ? 2 : 1));
        // Every gun reports to the same aim trigger, whose sphere has radius 15.
        foreach (Weapon w in wc.weapons) w.sanar = sight;
        wc.weapons[2].bulletPrefab = Prefab(Make<Rigidbody>("granade").gameObject);
        wc.weapons[2].bulletPrefab.AddComponent<WGranade>().delay = 2;
        pc = fps.AddComponent<PlayerController>();
        pc.player = player;
        // One wtxt text per gun; weaponImass holds seven empty sprite slots.
        pc.wtxt = Many(7, i => Txt("wtxt" + i, fps));
        (pc.weapontxt, pc.weaponimage, pc.weaponImass) = (Txt("weapontxt", fps), Make<Image>("weaponimage", fps), new Sprite[7]);
        (pc.score1, pc.score2, pc.health1, pc.health2) = (Txt("s1", fps), Txt("s2", fps), Txt("h1", fps), Txt("h2", fps));
        (pc.Time1, pc.Time2, pc.Kills1, pc.Kills2) = (Txt("t1", fps), Txt("t2", fps), Txt("k1", fps), Txt("k2", fps));
        (pc.Destroy1, pc.Destroy2, pc.hpbar) = (Txt("d1", fps), Txt("d2", fps), Go("hpbar", fps));

        gm = Make<GameController>("GameController");
        (gm.player, gm.playerController, gm.playerWeapons) = (fps.transform, pc, wc);
        gm.joy1 = Make<Canvas>("joy1").gameObject;
        gm.joy2 = Make<Canvas>("joy2").gameObject;
        (gm.tutor, gm.GAME, gm.SHOP) = (Hidden("tutor"), Hidden("GAME"), Hidden("SHOP"));
        (gm.ScreenWin, gm.ScreenLose, gm.Nextwave) = (Hidden("ScreenWin"), Hidden("ScreenLose"), Hidden("Nextwave"));
        gm.nextwavetext = Txt("nextwavetext", gm.Nextwave);
        gm.tutorl = Many(5, i => Hidden("tutorial" + i));
        // Five tutorial screens, each with a target; bot limits are set on the next line.
        gm.tutortarget = Many(5, i => Go("tutortarget" + i));
        (gm.botMax, gm.radius, gm.botInWave) = (3, 20, 4);

        // The Shop is a child of the hidden GAME screen, with seven null button images and prices
        // 100 to 700 in steps of 100.
        shop = Make<Shop>("Shop", gm.GAME);
        shop.weaponName = Many(7, i => "weapon" + i);
        (shop.btnImg, shop.btnTxt) = (new Image[7], Many(7, i => Txt("b" + i, shop)));
        (shop.btnTxt1, shop.btnTxt2) = (Many(7, i => Txt("c" + i, shop)), Many(7, i => Txt("m" + i, shop)));
        (shop.mags, shop.price) = (new int[7], Many(7, i => 100 * (i + 1)));

        // The bot prefab goes into GameController's bot list and is kept in botPrefab in one
        // assignment.
        gm.bot = new[] { botPrefab = Prefab(Bot()) };
    }

    /// <summary>A city bot: chases on the navmesh, shoots with one of four guns, drops a ragdoll.</summary>
    protected GameObject Bot()
    {
        GameObject bot = Go("bot", null, "bot");
        Sphere(bot, 0.5f);
        // Player, WeaponController and each gun are all flagged as a bot's.
        bot.AddComponent<Player>().isBot = true;
        var agent = bot.AddComponent<NavMeshAgent>();
        var weapons = bot.AddComponent<WeaponController>();
        weapons.isBot = true;
        weapons.arm = Go("arm", bot).transform;
        weapons.weapons = Many(4, i => Gun("gun" + i, weapons.arm, true));
        var b = bot.AddComponent<BotController>();
        b.weapons = weapons;
        // One mesh per gun, four in all; the ragdoll and death sound become prefabs the bot keeps.
        b.weaponsMesh = Many(4, i => Go("gunMesh" + i, bot));
        b.animator = Make<Animator>("model", bot);
        b.meshObj = b.animator.gameObject.AddComponent<SkinnedMeshRenderer>();
        b.animatorW = Make<Animator>("animW", bot);
        // The bot's single shader material is named skin.
        b.Shaders = new[] { new Material { name = "skin" } };
        GameObject rag = Go("ragdoll");
        rag.AddComponent<MaterialChanger>().meshObj = rag.AddComponent<SkinnedMeshRenderer>();
        b.BotRagDoll = Prefab(rag);
        b.sndDeath = Prefab(Go("sndDeath"));
        return bot;
    }
}
