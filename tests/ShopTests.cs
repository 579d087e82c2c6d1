/*
 * Covers buying and choosing car and egg skins on the vehicle screen. OpenShop sets the coin count
 * before the first frame, opens the screen and waits for its slide. Purchases then go through the
 * Shop object by panel path, and results are read from prefs, lock and tick objects and the
 * models' textures. With enough coins a purchase spends them, unlocks the item and selects it,
 * while an item already unlocked is chosen for free.
 */
using UnityEngine;
using Xunit;

/// <summary>Buying and choosing car and egg skins with coins.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Panel paths; an item's number is appended to name its button.
    /// </summary>
    const string Cars = "Canvas/ChooseCarUI/CarPanel/", Eggs = "Canvas/ChooseCarUI/WatermalonPanel/";

    static Texture CarTexture => Get<Renderer>("Car").sharedMaterial.mainTexture;
    static Texture EggTexture => Get<Renderer>("Watermalon").sharedMaterial.mainTexture;
    static int Coins => PlayerPrefs.GetInt("coin");

    /// <summary>
    /// The coin pref is written before the first frame, so the start scripts read it.
    /// </summary>
    static void OpenShop(int coins)
    {
        Prefs(("coin", coins));
        Do("frames 1", "click Canvas OnClickCars", "frames 40");
    }

    [Fact]
    public void TwoHundredCoinsBuyACarThatSlidesOutAndBackWithItsTexture()
    {
        OpenShop(200);
        // A car costs 200 here, so 200 coins become 0. c3 marks the car unlocked and cc makes it
        // the chosen one.
        Do("click Shop ChangeCarTexture " + Cars + "3");
        Assert.Equal(0, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("c3"));
        Assert.Equal(3, PlayerPrefs.GetInt("cc"));
        Assert.True(Active(Cars + "3/RightTick"));
        Assert.False(Active(Cars + "3/Lock"));
        Assert.False(Active(Cars + "3/CoinAndValue"));
        // The car slides out toward negative x with no texture, gets its new texture by frame 35
        // and is back at x -0.81.
        Frames(5);
        Assert.True(Find("Car").transform.position.x < -1);
        Assert.Null(CarTexture);
        Frames(30);
        Assert.Equal("Car3", CarTexture.name);
        Assert.Equal(-0.81f, Find("Car").transform.position.x, 3);
        Assert.Equal(0.32f, Find("Watermalon").transform.position.x, 3);

        // The choice survives a reload.
        Load();
        Frames(1);
        Assert.Equal("Car3", CarTexture.name);
        Assert.True(Find(Cars + "3/RightTick").activeSelf);
        Assert.False(Find(Cars + "3/Lock").activeSelf);
    }

    [Fact]
    public void TooFewCoinsShakeTheCoinTextAndChangeNothing()
    {
        OpenShop(199);
        // 199 coins are one short of both prices. The coin text shakes left and settles back, and
        // the coin key is the only one in prefs.
        Do("click Shop ChangeCarTexture " + Cars + "3", "click Shop ChangeEggTexture " + Eggs + "3", "frames 6");
        Transform text = Find("Canvas/ChooseCarUI/TotalCoins").transform;
        Assert.True(text.localPosition.x < -20);
        Frames(30);
        Assert.Equal(0, text.localPosition.x);
        Assert.Equal(199, Coins);
        Assert.True(Active(Cars + "3/Lock"));
        Assert.True(Active(Eggs + "3/Lock"));
        Assert.Equal(new[] { "coin" }, Host.Prefs.Keys);
        Assert.Null(CarTexture);
        Assert.Null(EggTexture);
    }

    [Fact]
    public void AnUnlockedCarOrEggIsChosenForFree()
    {
        Prefs(("c5", 1), ("e5", 1));
        Load();
        OpenShop(300);
        // Items already unlocked are selected without spending, so the 300 coins stay at 300.
        Do("click Shop ChangeCarTexture " + Cars + "5", "click Shop ChangeEggTexture " + Eggs + "5", "frames 40");
        Assert.Equal(300, Coins);
        Assert.Equal(5, PlayerPrefs.GetInt("cc"));
        Assert.Equal(5, PlayerPrefs.GetInt("ce"));
        Assert.Equal("Car5", CarTexture.name);
        Assert.Equal("Egg5", EggTexture.name);
    }

    [Fact]
    public void ACarBoughtDuringTheSlideIsTheOneItShowsAfterIt()
    {
        OpenShop(400);
        // Buying car 4 two frames into car 3's slide spends the other 200. The car comes back
        // wearing car 4, and only car 4's tick is shown.
        Do("click Shop ChangeCarTexture " + Cars + "3", "frames 2", "click Shop ChangeCarTexture " + Cars + "4", "frames 40");
        Assert.Equal(0, Coins);
        Assert.Equal("Car4", CarTexture.name);
        Assert.False(Active(Cars + "3/RightTick"));
        Assert.True(Active(Cars + "4/RightTick"));
        Assert.Equal(-0.81f, Find("Car").transform.position.x, 3);
    }

    [Fact]
    public void AnEggIsBoughtAtOnceWithABounceAndKeptApartFromTheCars()
    {
        OpenShop(200);
        // An egg takes its texture at once, with no slide, and its scale grows above 0.9 before
        // settling at 0.5.
        Do("click Shop ChangeEggTexture " + Eggs + "2");
        Assert.Equal("Egg2", EggTexture.name);
        Assert.Equal(0, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("ce"));
        Frames(20);
        Assert.True(Find("Watermalon").transform.localScale.x > 0.9f);
        Frames(25);
        Assert.Equal(0.5f, Find("Watermalon").transform.localScale.x, 3);

        Load();
        Frames(1);
        Assert.Equal("Egg2", EggTexture.name);
        Assert.False(Find(Eggs + "2/Lock").activeSelf);
        Assert.True(Find(Eggs + "2/RightTick").activeSelf);
        // Unlocking egg 2 leaves car 2 locked, because the two kinds keep separate keys.
        Assert.True(Find(Cars + "2/Lock").activeSelf);
    }
}
