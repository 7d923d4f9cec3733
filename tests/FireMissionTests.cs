using UnityEngine;
using Xunit;

public class FireMissionTests : SceneKit
{
    FireTruckLevel level;
    Control c => level.control;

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
        Assert.False(c.Player.activeSelf);
        Assert.True(c.by_auto_btn.activeSelf);
        Assert.Same(level.truck.transform, c.player_detected.transform.parent);
        Assert.Single(level.fires, f => f.transform.parent.gameObject.activeSelf);
        Assert.Equal(1, c.lvlcount);
        Assert.InRange(c.time, 6f, 6f + 32f / 2);
        Assert.Equal(250f, c.waterbar);
        Assert.Equal(5.5f, c.power);
    }

    [Fact]
    public void SprayingFromOutsideTheTruckPutsTheFireOutAndRaisesLevelAndScore()
    {
        Play(new Vector3(0, 0, 10));
        firebar fire = level.fires[0];
        c.button_ugon();
        Assert.False(c.by_auto_btn.activeSelf);
        Assert.False(level.truck.GetComponent<RCCCarControllerV2>().enabled);
        level.cannon.waterbutton(true);
        Host.Run(1.5f);
        Assert.True(level.cannonWater.activeSelf);
        Assert.Equal(fire.maxhealth - c.power, fire.health, 2);
        Assert.True(c.waterbarcurrent < c.waterbar);

        Host.Run(6f);
        Assert.Equal(2, c.lvlcount);
        Assert.Equal(80, PlayerPrefs.GetInt("score"));
        Assert.Equal("Level: 2", c.lvltext.text);
        Assert.Equal("Score: 80", c.scoretext.text);
        Assert.True(fire.transform.parent.gameObject.activeSelf);
        Assert.InRange(fire.maxhealth, 2 * 20f, 2 * 23f);
    }

    [Fact]
    public void TimeOutPausesStopsTheTruckAndShowsTheEndMenu()
    {
        Play(new Vector3(0, 0, 10));
        c.time = 0.01f;
        Host.Frame();
        Assert.True(c.Pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.truck.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(c.end_menu.activeSelf);
    }
}
