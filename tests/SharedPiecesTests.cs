/*
 * Scene tests for several small unrelated behaviours: menu and shop sets picked by a saved pref,
 * touch panning and zooming, walking, jumping and water, a joystick, timed spinners, sounds and
 * stars, health bars, level and URL loaders. Each test builds its objects inactive through
 * SceneKit, calls Open so Awake and OnEnable run on the finished scene, then drives frames, input
 * or elapsed time and checks the result.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSetTests : SceneKit
{
    [Fact]
    public void ThePrefPicksTheMenuOrShopSetAndButtonsFollowWhatIsShown()
    {
        // A stored -1 under "MM" sets the starting state, so the shop set must come up shown and
        // the menu set hidden.
        PlayerPrefs.SetInt("MM", -1);
        var sets = Make<ShowHideMagByPPrefs>("sets");
        (sets.gosmenu, sets.gosmag) = (new[] { Go("menu") }, new[] { Hidden("shop") });
        var show = Make<ShowHideBtn>("show");
        (show.g1, show.g2, show.b1, show.b2) = (sets.gosmenu[0], sets.gosmag[0], Hidden("b1"), Hidden("b2"));
        var invert = Make<ShowHideBtn>("invert");
        (invert.g1, invert.g2, invert.b1, invert.b2, invert.invert) = (show.g1, show.g2, Go("c1"), Go("c2"), true);
        var onOff = Make<OnOffReBtn>("onOff");
        (onOff.g1, onOff.g2, onOff.b1, onOff.b2) = (Hidden("g1"), Make<MeshRenderer>("g2").gameObject, Hidden("d1"), Go("d2"));
        // The renderer is turned off before Open, so onOff starts with both buttons hidden;
        // turning it on later must bring b1 back.
        onOff.g2.GetComponent<Renderer>().enabled = false;
        Open();
        Host.Frame();
        Assert.True(!sets.gosmenu[0].activeSelf && sets.gosmag[0].activeSelf);
        Assert.True(show.b1.activeSelf && show.b2.activeSelf && !invert.b1.activeSelf && !invert.b2.activeSelf);
        Assert.False(onOff.b1.activeSelf || onOff.b2.activeSelf);
        onOff.g2.GetComponent<Renderer>().enabled = true;
        sets.gosmag[0].SetActive(false);
        Host.Frame();
        // One frame after the renderer comes on and the shop object is hidden, all three button
        // sets must have followed.
        Assert.True(onOff.b1.activeSelf && !show.b1.activeSelf && invert.b1.activeSelf);
        // Quitting is expected to write 1 back under "MM", replacing the -1 set at the start.
        sets.SendMessage("OnApplicationQuit");
        Assert.Equal(1, PlayerPrefs.GetInt("MM"));
    }
}

public class TouchCameraTests : SceneKit
{
    static Touch Finger(int id, float x, float y) => new Touch { fingerId = id, position = new Vector2(x, y) };

    [Fact]
    public void OneFingerPansAndTwoTurnAndZoom()
    {
        var cam = Make<Camera>("cam");
        cam.orthographic = true;
        cam.gameObject.AddComponent<TouchCamera>();
        Open();
        // A touch that appears and moves on the next frame counts as a one-finger drag; the first
        // frame only records where the finger was.
        Host.Touches(Finger(0, 500, 400));
        Host.Frame();
        Host.Touches(Finger(0, 600, 400));
        Host.Frame();
        // The finger moves 100 px right on a 1024x768 screen with the default orthographic size 5.
        // The view is 2 × 5 = 10 units tall over 768 px, so the camera moves -100 × 10 / 768 ≈
        // -1.302 on x, against the drag.
        Assert.Equal(-100 * 5f / 768 * 2, cam.transform.position.x, 4);
        Host.Touches(Finger(0, 462, 384), Finger(1, 562, 384));
        Host.Frame();
        Host.Touches(Finger(0, 412, 384), Finger(1, 612, 384));
        Host.Frame();
        // The fingers go from 100 px apart to 200 px apart; doubling the spread halves the
        // orthographic size from 5 to 2.5.
        Assert.Equal(2.5f, cam.orthographicSize, 4);
        Host.Touches(Finger(0, 512, 284), Finger(1, 512, 484));
        Host.Frame();
        // The finger pair turns from horizontal to vertical, a 90° turn, which is expected to
        // leave the camera roll at 270°.
        Assert.Equal(270f, cam.transform.eulerAngles.z, 1);
        Host.Touches();
        Host.Frame();
    }
}

public class OnFootTests : SceneKit
{
    [Fact]
    public void TheJoystickMovesJumpAndGravityLiftAndPullAndWaterSlows()
    {
        var walker = Make<playerControl>("walker");
        walker.gameObject.AddComponent<CharacterController>();
        walker.roatSpeed = 1000;
        GameObject water = Go("water", null, "Water");
        water.transform.position = new Vector3(0, 0, 100);
        Sphere(water, 5, true);
        Open();
        Host.Axis("Vertical", 1);
        // With the joystick forward and no ground below, 0.2 s must move the walker 4 to 6 units
        // along z and let gravity pull it below 0.
        Host.Run(0.2f);
        Assert.InRange(walker.transform.position.z, 4, 6);
        Assert.True(walker.transform.position.y < 0);
        walker.jump();
        float y = walker.transform.position.y;
        Host.Run(0.2f);
        // After jump, the next 0.2 s is expected to raise the walker exactly 1 unit, within 0.001.
        Assert.Equal(y + 1f, walker.transform.position.y, 3);
        // Inside the trigger sphere tagged Water, radius 5 around (0,0,100), speed is expected to
        // drop to 0.3.
        walker.transform.position = new Vector3(0, 0, 100);
        Host.Run(0.1f);
        Assert.Equal(0.3f, walker.speed);
        walker.transform.position = Vector3.zero;
        Host.Axis("Vertical", 0);
        Host.Run(0.1f);
        // Out of the water and with the stick released, speed must read 10 again.
        Assert.Equal(10f, walker.speed);
        GameObject ground = Go("ground");
        // A sphere of radius 50 centred at y -50.4 puts its top 0.4 below the origin. Three
        // seconds let the walker settle on it before it is removed.
        ground.transform.position = new Vector3(0, -50.4f, 0);
        Sphere(ground, 50);
        Open();
        Host.Run(3f);
        y = walker.transform.position.y;
        ground.SetActive(false);
        Host.Run(0.1f);
        // Once the ground is gone, the walker may drop no more than 0.05 in the next 0.1 s.
        Assert.True(walker.transform.position.y > y - 0.05f);

        Screen.width = 1000;
        var pad = Make<Joy>("joy");
        (pad.pointer, pad.pointer2) = (Make<GUITexture>("p1").gameObject, Make<GUITexture>("p2").gameObject);
        Open();
        Rect inset = pad.pointer2.GetComponent<GUITexture>().pixelInset;
        // With the screen 1000 px wide, the second pointer is expected 170 px from the right edge,
        // 70 px up and 100 px wide.
        Assert.Equal((830f, 70f, 100f), (inset.x, inset.y, inset.width));
        pad.SetJoy(new Vector2(0.5f, -1));
        // Stick input (0.5, -1) is expected to come back as x = -0.5, with the sign flipped.
        Assert.Equal(-0.5f, pad.x);
    }
}

public class SmallEffectTests : SceneKit
{
    [Fact]
    public void SpinnersSoundsStarsAndTheirTimers()
    {
        var sound = Make<RandomSound>("sound");
        (sound.snd, sound.sounds) = (sound.gameObject.AddComponent<AudioSource>(), new[] { new AudioClip() });
        var anim = Make<RotAnim>("anim");
        // sp is 90, so the 45° yaw checked after 0.5 s is 90° per second. rotate has no speed set,
        // so the 30° checked on x is its own rate.
        anim.sp = 90;
        var spin = Make<rotate>("spin");
        var stars = Make<pStars>("stars");
        stars.star = Many(5, i => Go("star" + i, stars));
        // Six objects tagged Police are what the star display counts from. After about 5 s only
        // the first two stars are expected to be lit.
        for (int i = 0; i < 6; i++) Go("cop" + i, null, "Police");
        Make<Del>("del");
        var runner = Make<RunForPeoples>("runner");
        runner.gameObject.AddComponent<Animator>();
        Open();
        Host.Run(0.5f);
        // The random sound must stay silent through the first 0.5 s and be playing by 1.1 s, using
        // the only clip it has.
        Assert.False(sound.snd.isPlaying);
        Assert.Equal(45f, anim.transform.eulerAngles.y, 0);
        Assert.Equal(30f, spin.transform.eulerAngles.x, 0);
        Host.Run(0.6f);
        Assert.True(sound.snd.isPlaying);
        Assert.Same(sound.sounds[0], sound.snd.clip);
        Assert.NotNull(GameObject.Find("del"));
        Host.Run(1.0f);
        // Del's object is expected to still exist at 1.1 s and to be destroyed by 2.1 s.
        Assert.Null(GameObject.Find("del"));
        Host.Run(3f);
        Assert.True(stars.star[1].activeSelf && !stars.star[2].activeSelf);
    }

    [Fact]
    public void TimeResetBanditBarsAndLevelAndUrlLoaders()
    {
        // Time scale is forced to 0 before Open, so SetTimeAt has to be what sets it back to 1
        // once the scene starts.
        Time.timeScale = 0;
        Host.Scene("Menu", () => { });
        Host.Scene("Play", () => { });
        Make<SetTimeAt>("time");
        var look = Make<lookat>("bars");
        (look.tr, look.bnd) = (Go("target").transform, Make<Bandit>("bandit"));
        (look.hf, look.hb) = (Go("front").transform, Go("back").transform);
        look.bnd.health = 40;
        var loader = Make<LoadLevel1>("loader");
        Open();
        Assert.Equal(1f, Time.timeScale);
        Host.Frame();
        // At 40 health the back bar is scaled to 0.4 and the front bar to 0.6, the remainder.
        Assert.Equal(0.4f, look.hb.localScale.x, 4);
        Assert.Equal(0.6f, look.hf.localScale.x, 4);
        look.bnd.health = -5;
        Host.Frame();
        // Negative health is expected to be clamped to 0 on the next frame.
        Assert.Equal(0f, look.bnd.health);
        loader.GetComponent<LoadLevel1>().SetLevel();
        Host.Frame();
        Assert.Equal("Play", Application.loadedLevelName);
        Make<GameController>("gc").OpenGameURL("https://example.com/game");
        Assert.Contains("OpenURL https://example.com/game", Host.Logs);
    }
}
