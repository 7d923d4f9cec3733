/*
 * Title-screen tests. Host.Scene registers BuildScreen1 as the builder for "Screen1" and Host.Load
 * runs it. Mouse input at button positions then checks the press-and-release squeeze, and that
 * only a release on the play button shows loading, plays the sound and loads Screen3.
 */
using UnityEngine;
using Xunit;

public class TitleScreenTests : SceneKit
{
    Screen1 title;
    GameObject play, other, on;

    void BuildScreen1()
    {
        title = Make<Screen1>("Screen1");
        title.gameObject.AddComponent<AudioSource>();
        title.GUICam = Make<Camera>("GUICam");
        title.loading = Hidden("loading");
        play = Go("play");
        // At (0,0,10) the play button projects to the centre of the 1024x768 screen, (512,384),
        // which is where the tests press.
        play.transform.position = new Vector3(0, 0, 10);
        Sphere(play, 1f);
        play.AddComponent<Button2>();
        other = Go("other");
        other.transform.position = new Vector3(0, 3, 10);
        // At 0.8 scale the second button checks that a squeeze returns to the button's own scale,
        // not to 1.
        other.transform.localScale = Vector3.one * 0.8f;
        Sphere(other, 1f);
        other.AddComponent<Button2>();
        on = Make<ON>("ON").gameObject;
        Open();
    }

    [Fact]
    public void ClickOnPlayShowsLoadingPlaysTheSoundAndLoadsScreen3()
    {
        Host.Scene("Screen1", BuildScreen1);
        Host.Load("Screen1");
        Host.Mouse(new Vector3(512, 384), true);
        Host.Run(0.2f);
        // Holding the mouse over play for 0.2 s must already have shrunk it.
        Assert.True(play.transform.localScale.x < 1f);
        Host.Mouse(new Vector3(512, 384), false);
        Host.Frame();

        Assert.True(title.loading.activeSelf);
        Assert.True(title.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Screen3", Application.loadedLevelName);
        // A Unity object compares equal to null once it has been destroyed, so this checks that ON
        // survived the load of Screen3.
        Assert.True(on != null);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void AnotherButtonSqueezesWhileHeldAndComesBackToItsOwnScale()
    {
        Host.Scene("Screen1", BuildScreen1);
        Host.Load("Screen1");
        Host.Mouse(OnScreen(other.transform.position), true);
        Host.Run(0.2f);
        Assert.True(other.transform.localScale.x < 0.8f);
        Host.Mouse(OnScreen(other.transform.position), false);
        Host.Run(0.5f);
        // Half a second after release the button is back at exactly 0.8, and no level was loaded
        // because it is not the play button.
        Assert.Equal(0.8f, other.transform.localScale.x, 4);
        Assert.Equal("Screen1", Application.loadedLevelName);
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
