/*
 * Truck-picker test. Clicks on sphere buttons are expected to step through three cars with next
 * and back, show and hide buttons and the lock as the index moves, and start a fade on play.
 * Level1 must only load once the fade has run.
 */
using UnityEngine;
using Xunit;

public class TruckPickerTests : SceneKit
{
    [Fact]
    public void NextBackAndPlayPickTheCarAndLoadLevel1WhenTheFadeEnds()
    {
        Make<AudioSource>("Music_play");
        var picker = Make<Screen2>("Screen2");
        picker.gameObject.AddComponent<AudioSource>();
        picker.GUICam = Make<Camera>("GUICam");
        picker.screenFader = Make<ScreenFader>("fader");
        picker.car = Many(3, i => Go("car" + i));
        var at = new[] { new Vector3(3, 0, 10), new Vector3(-3, 0, 10), new Vector3(0, -3, 10) };
        GameObject[] buttons = Many(3, i => Go(new[] { "next", "back", "Play" }[i]));
        for (int i = 0; i < 3; i++) { buttons[i].transform.position = at[i]; Sphere(buttons[i], 1); }
        (picker.next, picker.back, picker.play) = (buttons[0], buttons[1], buttons[2]);
        picker.car_lock = Go("lock");
        Open();
        Host.Frame();
        // Opening the picker is expected to replace the Music_play object with one named
        // Music_intro.
        Assert.Null(GameObject.Find("Music_play"));
        Assert.NotNull(GameObject.Find("Music_intro"));
        Assert.False(picker.back.activeSelf);
        Assert.False(picker.car_lock.activeSelf);

        Click(OnScreen(at[0]));
        Click(OnScreen(at[0]));
        Host.Run(0.05f);
        // Two clicks on next reach car 2, the last of three, which hides next and play and shows
        // the lock.
        Assert.Equal(2, picker.i_car);
        Assert.False(picker.next.activeSelf);
        Assert.False(picker.play.activeSelf);
        Assert.True(picker.car_lock.activeSelf);
        Assert.True(picker.car[2].activeSelf && !picker.car[0].activeSelf);

        Click(OnScreen(at[1]));
        Click(OnScreen(at[1]));
        Host.Frame();
        Assert.Equal(0, picker.i_car);
        Click(OnScreen(at[2]));
        Assert.Equal(ScreenFader.FadeState.In, picker.screenFader.fadeState);
        Host.Run(0.5f);
        // Half a second into the fade nothing has loaded yet. Level1 must be loaded by 1.1 s.
        Assert.Equal(string.Empty, Application.loadedLevelName);
        Host.Run(0.6f);
        Assert.Equal("Level1", Application.loadedLevelName);
    }
}
