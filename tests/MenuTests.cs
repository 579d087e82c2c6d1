/*
 * Checks the main menu and what its buttons drive: the slide animations, the saved values restored
 * at start, the sound toggle and the vehicle screen. It also covers the leaderboard, achievement,
 * ad, billing and link buttons. Buttons are pressed by name through Do, service calls show up as
 * lines in the captured console text, and state is read from prefs and UI objects. Tests that
 * depend on saved values write them with Prefs and reload so the start scripts see them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, the services behind its buttons, sound and the vehicle screen.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartSlidesTheMenuInAndRestoresWhatWasSaved()
    {
        // The c and e keys mark an unlocked car or egg, and cc and ce the chosen ones. A sound
        // value of 1 means muted, as the asserts below confirm.
        Prefs(("GamePlayed", 3), ("coin", 250), ("c2", 1), ("cc", 2), ("e3", 1), ("ce", 3), ("sound", 1));
        Load();
        GameObject survivor = BGSound.Instance.gameObject;
        Frames(1);
        // One frame after load the logo sits above 1200, and 40 frames later it has slid down to
        // 555, with the buttons and best label at rest.
        Assert.True(Y("Canvas/MainPageUI/Logo") > 1200);
        Frames(40);
        Assert.Equal(555, Y("Canvas/MainPageUI/Logo"));
        Assert.Equal(-645, Y("Canvas/MainPageUI/MainButtons"));
        Assert.Equal(-4, X("Canvas/MainPageUI/MainScore"));
        Assert.False(Active("Canvas/MainPageUI/SoundON"));
        Assert.True(Active("Canvas/MainPageUI/SoundOFF"));
        string printed = Printed();
        // Each service is started while the menu loads, and its start line appears in the log.
        foreach (string line in new[] { "Billing: connected", "Total Achievements:", "rewarded video loaded", "Firebase Analytics: started" })
        {
            Assert.Contains(line, printed);
        }
        Assert.True(GooglePlayConnection.Instance.IsConnected);
        Assert.Equal("GAMES PLAYED: 3", Get<Text>("Canvas/MainPageUI/GamesPlayed").text);
        Assert.Equal("250", Get<Text>("Canvas/ChooseCarUI/TotalCoins").text);
        // The chosen car 2 and egg 3 are applied to the models. Car 2 is ticked and open, while
        // egg 2 and car 3 stay locked.
        Assert.Equal("Car2", Get<Renderer>("Car").sharedMaterial.mainTexture.name);
        Assert.Equal("Egg3", Get<Renderer>("Watermalon").sharedMaterial.mainTexture.name);
        Assert.True(Find("Canvas/ChooseCarUI/CarPanel/2/RightTick").activeSelf);
        Assert.False(Find("Canvas/ChooseCarUI/CarPanel/2/Lock").activeSelf);
        Assert.True(Find("Canvas/ChooseCarUI/WatermalonPanel/2/Lock").activeSelf);
        Assert.True(Find("Canvas/ChooseCarUI/CarPanel/3/Lock").activeSelf);

        // Reloading keeps the same sound object instead of making a second one, and it is still
        // found under its name.
        Load();
        Frames(1);
        Assert.Same(survivor, BGSound.Instance.gameObject);
        Assert.Same(survivor, Find("BGSound"));
    }

    [Fact]
    public void PlaySlidesTheMenuOutThenShowsTheRun()
    {
        Frames(40);
        // Pressing play starts the car's engine sound at once and slides the menu out over 40
        // frames.
        Do("click Canvas OnMainUIClick");
        Assert.True(Get<AudioSource>("Car").isPlaying);
        Frames(40);
        Assert.Equal(-1104, Y("Canvas/MainPageUI/MainButtons"));
        Assert.Equal(-724, X("Canvas/MainPageUI/MainScore"));
        Assert.Equal(1230, Y("Canvas/MainPageUI/Logo"));
        // The slide-out finish runs once, then the menu hides and the run controls appear. Forty
        // more frames slide the run score labels into place.
        Assert.Equal(1, Count(Printed(), "Animate Finished MAIN UI"));
        Assert.False(Active("Canvas/MainPageUI"));
        Assert.True(Active("Canvas/RuntimeUI/AccelatorButton"));
        Frames(40);
        Assert.Equal(-4, X("Canvas/RuntimeUI/RunCurrentScore"));
        Assert.Equal(-4, X("Canvas/RuntimeUI/BestScore"));
    }

    [Fact]
    public void SoundButtonFlipsTheSettingAndEveryEffectFollowsIt()
    {
        Frames(1);
        // One press from the default sets the pref to 1. That shows SoundOFF and silences every
        // effect, including the car's engine source.
        Do("click Canvas OnSoundButtonClick");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(Active("Canvas/MainPageUI/SoundOFF"));
        Assert.False(Active("Canvas/MainPageUI/SoundON"));
        StopSounds();
        BGSound.Instance.BTEffect();
        BGSound.Instance.CoinEffect();
        BGSound.Instance.ScoreEffect();
        // Starting a run while muted leaves the car's audio source disabled.
        Do("click Canvas OnMainUIClick");
        Assert.False(Get<AudioSource>("Car").enabled);
        Assert.DoesNotContain(BGSound.Instance.gameObject.GetComponents<AudioSource>(), s => s.isPlaying);

        // A second press sets 0, plays the button sound itself and lets every effect play again.
        Do("click Canvas OnSoundButtonClick");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Active("Canvas/MainPageUI/SoundON"));
        Assert.True(BGSound.Instance.BTSound.isPlaying);
        BGSound.Instance.CoinEffect();
        BGSound.Instance.ScoreEffect();
        Assert.All(BGSound.Instance.gameObject.GetComponents<AudioSource>(), s => Assert.True(s.isPlaying));
    }

    [Fact]
    public void VehicleScreenFreezesTheCarsAndSwapsCamerasAndPanels()
    {
        Frames(1);
        // The vehicle screen freezes both bodies, drops the egg's mass to 100, switches to the
        // second camera and slides its buttons to y -442.
        Do("click Canvas OnClickCars", "frames 40");
        Assert.True(Get<Rigidbody>("Car").isKinematic);
        Assert.True(Get<Rigidbody>("Watermalon").isKinematic);
        Assert.Equal(100, Get<Rigidbody>("Watermalon").mass);
        Assert.False(Active("Main Camera"));
        Assert.True(Active("Main Camera 2"));
        Assert.True(Active("Canvas/ChooseCarUI"));
        Assert.False(Active("Canvas/MainPageUI"));
        Assert.Equal(-442, Y("Canvas/ChooseCarUI/ChooseCarButtons"));

        // Each panel button shows its own panel and hides the other.
        Do("click Canvas WatermelonPanelButtonClick");
        Assert.False(Active("Canvas/ChooseCarUI/CarPanel"));
        Assert.True(Active("Canvas/ChooseCarUI/WatermalonPanel"));
        Do("click Canvas CarPanelButtonClick");
        Assert.True(Active("Canvas/ChooseCarUI/CarPanel"));
        Assert.False(Active("Canvas/ChooseCarUI/WatermalonPanel"));

        // Going home undoes each change: the car is dynamic again, the egg's mass returns to 900,
        // and the first camera and the menu come back.
        Do("click Canvas OnClickHome");
        Assert.False(Get<Rigidbody>("Car").isKinematic);
        Assert.Equal(900, Get<Rigidbody>("Watermalon").mass);
        Assert.True(Active("Main Camera"));
        Assert.False(Active("Main Camera 2"));
        Assert.True(Active("Canvas/MainPageUI"));
        Assert.False(Active("Canvas/ChooseCarUI"));
    }

    [Fact]
    public void LeaderboardsLoadAndShowTheSubmittedBest()
    {
        Frames(1);
        // A crash submits the best. The expected text is built from the score the service then
        // holds, so the test does not depend on its value.
        Do("trigger Car Ramp");
        long best = GooglePlayManager.Instance.GetLeaderBoard("LEADERBOARD_ID_BEST_SCORE").GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore;
        Printed();
        Do("click Canvas OnLeaderboards");
        string printed = Printed();
        Assert.Contains("leaderboards loaded: LEADERBOARD_ID_BEST_SCORE " + best, printed);
        Assert.Contains("leaderboards shown: LEADERBOARD_ID_BEST_SCORE " + best, printed);
    }

    [Fact]
    public void AchievementsAreCountedAtStartAndShown()
    {
        Frames(1);
        // The count logged at start matches the manager's achievement list.
        Assert.Contains("Total Achievements:" + GooglePlayManager.Instance.Achievements.Count, Printed());
        Do("click Canvas OnShowAchievements");
        Assert.Contains("Google Play: achievements shown:", Printed());
    }

    [Fact]
    public void RewardedVideoShowsUnlessAdsAreRemoved()
    {
        Frames(1);
        Printed();
        Do("click Canvas StartVideoRewardAd");
        Assert.Contains("AdMob: rewarded video shown", Printed());
        // With ads set to 1 the rewarded video is skipped, and no ad line is printed.
        Prefs(("ads", 1));
        Do("click Canvas StartVideoRewardAd");
        Assert.DoesNotContain("AdMob", Printed());
    }

    [Fact]
    public void RemoveAdsAsksBillingWhichAnswersUnpaidOrSaysItIsBought()
    {
        // With no purchase made, billing reports the purchase as not completed, and ads stays at
        // 0.
        Do("click Canvas OnInAppPurchase");
        Assert.Contains("Billing: purchase of com.example.wikedroad not completed: unpaid", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("ads"));
        Prefs(("ads", 1));
        // Once ads is 1 billing is never asked, and a dialog says the item is already owned.
        Do("click Canvas OnInAppPurchase");
        string printed = Printed();
        Assert.DoesNotContain("Billing", printed);
        Assert.Contains("Dialog: Product Purchased You have already purchased this item (Remove Ads)", printed);
    }

    [Fact]
    public void NoBannerOnceAdsAreRemoved()
    {
        // With ads removed, neither a crash nor GameOverClose shows a banner.
        Prefs(("ads", 1));
        Play();
        Do("trigger Car Ramp", "click Car GameOverClose");
        Assert.DoesNotContain("AdMob: banner", Printed());
    }

    [Fact]
    public void LikeAndRateOpenTheirAddresses()
    {
        // Each button opens its own address: the studio page and the store listing.
        Do("click Canvas OnLikeButtonClick", "click Canvas OnRateButtonClick");
        string printed = Printed();
        Assert.Contains("OpenURL https://studio-page.example/", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.wikedroad", printed);
    }

    [Fact]
    public void GamesPlayedCountsUpAndShowsOnTheNextLoad()
    {
        Frames(1);
        // The method is called by the name the game gives it. Each call adds one to the saved
        // count, and the menu shows the total after the next load.
        Do("click Car CountGamePlaayed", "click Car CountGamePlaayed");
        Assert.Equal(2, PlayerPrefs.GetInt("GamePlayed"));
        Load();
        Frames(1);
        Assert.Equal("GAMES PLAYED: 2", Get<Text>("Canvas/MainPageUI/GamesPlayed").text);
    }
}
