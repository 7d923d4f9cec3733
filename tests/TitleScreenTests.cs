using UnityEngine;
using Xunit;

public class TitleScreenTests : SceneKit
{
    Screen1 title;
    GameObject play, on;

    void BuildScreen1()
    {
        title = Make<Screen1>("Screen1");
        title.gameObject.AddComponent<AudioSource>();
        title.GUICam = Make<Camera>("GUICam");
        title.loading = Hidden("loading");
        play = Go("play");
        play.transform.position = new Vector3(0, 0, 10);
        play.transform.localScale = Vector3.one * 0.5f;
        Sphere(play, 1f);
        play.AddComponent<Button2>();
        on = Make<ON>("ON").gameObject;
        Open();
    }

    [Fact]
    public void ClickOnPlayShowsLoadingPlaysTheSoundAndLoadsScreen3()
    {
        Host.Scene("Screen1", BuildScreen1);
        Host.Load("Screen1");
        Host.Mouse(new Vector3(512, 384), true);
        Host.Frame();
        Assert.True(play.transform.localScale.x < 0.5f);
        Host.Mouse(new Vector3(512, 384), false);
        Host.Frame();

        Assert.True(title.loading.activeSelf);
        Assert.True(title.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Screen3", Application.loadedLevelName);
        Assert.True(on != null);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void ClickOffTheButtonLoadsNothing()
    {
        Host.Scene("Screen1", BuildScreen1);
        Host.Load("Screen1");
        Click(new Vector3(10, 10));
        Assert.False(title.loading.activeSelf);
        Assert.Equal("Screen1", Application.loadedLevelName);
    }
}
