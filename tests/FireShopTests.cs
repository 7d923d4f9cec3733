/*
 * Tests the fire truck upgrade shop, which spends the saved score on slider levels and loads other
 * scenes. Shop stores a score, builds three sliders with cost labels, a score label and a hidden
 * loading panel, then runs one frame so the labels fill in.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FireShopTests : SceneKit
{
    fireshop Shop(int score)
    {
        PlayerPrefs.SetInt("score", score);
        var shop = Make<fireshop>("shop");
        shop.sliders = Many(3, i => Make<Slider>("slider" + i, shop));
        shop.spentT = Many(3, i => Txt("cost" + i, shop));
        shop.score = Txt("score", shop);
        shop.Loading = Hidden("Loading", shop);
        shop.spent = 100;
        Open();
        Host.Frame();
        return shop;
    }

    [Fact]
    public void BuyRaisesAndSavesTheLevelAndTakesItsCostOnlyWithEnoughScore()
    {
        fireshop shop = Shop(250);
        Assert.Equal("250", shop.score.text);
        Assert.Equal("100", shop.spentT[0].text);

        // With a score of 250 and a cost of 100, buying level 0 leaves 150, saves level 2 and
        // raises the next cost to 200. The second buy, at 200, finds too little score and changes
        // nothing.
        shop.buy(0);
        Assert.Equal(150, PlayerPrefs.GetInt("score"));
        Assert.Equal(2, PlayerPrefs.GetInt("lvl0"));
        Assert.Equal(2f, shop.sliders[0].value);
        Assert.Equal("200", shop.spentT[0].text);

        shop.buy(0);
        Assert.Equal(150, PlayerPrefs.GetInt("score"));
        Assert.Equal(2, PlayerPrefs.GetInt("lvl0"));
        Assert.Equal("150", shop.score.text);
    }

    [Fact]
    public void ResumeAndLoadingLevelLoadTheirScenes()
    {
        fireshop shop = Shop(0);
        // The loading panel shows at once, and Level1 loads on the next frame.
        shop.loadinglevel();
        Assert.True(shop.Loading.activeSelf);
        Host.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);

        shop = Shop(0);
        shop.resume();
        Host.Frame();
        Assert.Equal("Screen1", Application.loadedLevelName);
    }
}
