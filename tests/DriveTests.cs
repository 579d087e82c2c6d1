/*
 * Drives the scene through a whole run with the helpers inherited from GameTest. Clicks and
 * triggers go through Do, time passes in whole frames, and results are read back from components,
 * saved prefs and the captured console text. Each test starts from a fresh load with empty prefs,
 * so a test that needs a saved best writes it with Prefs and calls Load again for the start
 * scripts to read it. Printed() returns the captured text and also clears it, so a bare call
 * throws away setup output before the step under test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A run: driving, coins, the track, scoring, game over, restart and sharing.</summary>
public class DriveTests : GameTest
{
    /// <summary>
    /// The car is looked up by name on every use, so it is still found after a test reloads the
    /// scene.
    /// </summary>
    static Rigidbody Car => Get<Rigidbody>("Car");

    /// <summary>
    /// Reads the Text of each path in the order given, so the result lines up element by element
    /// with the expected array.
    /// </summary>
    static string[] Texts(params string[] paths) => System.Array.ConvertAll(paths, p => Get<Text>(p).text);

    /// <summary>
    /// Sends the enter message straight to the car's trigger object with the gate's collider, by
    /// default the first ramp's upper gate. As the best-score test shows, repeated calls keep
    /// counting even though a real pass disables the gate's collider.
    /// </summary>
    static void Point(string gate = "RampRoot/Ramp/ScoreUpper") => Find("Car/PlayerTrigger").SendMessage("OnTriggerEnter", Get<Collider>(gate));

    [Fact]
    public void GasPushesTheCarForwardRaisesThePitchAndTheCameraFollows()
    {
        Play();
        float cameraX = Find("Main Camera").transform.position.x;
        Do("click Car onGas", "frames 1");
        // With both axles grounded, one frame of gas adds 2000/1200 per axle along negative x, so
        // the speed is 2 × -1.667 ≈ -3.333.
        Assert.Equal(-2 * 2000f / 1200, Car.velocity.x, 3);
        Assert.True(Get<AudioSource>("Car").pitch > 1);
        Do("frames 200");
        // After 200 frames of held gas the engine pitch has settled at or just above 3.
        Assert.InRange(Get<AudioSource>("Car").pitch, 3, 3.02f);
        // In that time the camera has followed the car more than 20 units toward negative x.
        Assert.True(Find("Main Camera").transform.position.x < cameraX - 20);
        // Releasing the gas lets the pitch fall back to just under 1 within 200 frames.
        Do("click Car onBreak", "frames 200");
        Assert.InRange(Get<AudioSource>("Car").pitch, 0.97f, 1);
    }

    [Fact]
    public void ImpulsesNeedBothWheelsOfAnAxleGroundedAndBrakeAboveTopSpeed()
    {
        Frames(1);
        // With the front-left wheel in the air the front axle gives no push, so only the rear
        // axle's 2000/1200 ≈ 1.667 is applied.
        Get<WheelCollider>("Car/FrontLeftWheel").isGrounded = false;
        Do("click Car onGas", "frames 1");
        Assert.Equal(-2000f / 1200, Car.velocity.x, 3);
        // Now neither axle has both wheels down, so another frame leaves the speed unchanged.
        Get<WheelCollider>("Car/RearRightWheel").isGrounded = false;
        Frames(1);
        Assert.Equal(-2000f / 1200, Car.velocity.x, 3);
        Get<WheelCollider>("Car/RearRightWheel").isGrounded = true;
        // A speed of 13 is above the top speed, so the frame brakes instead: -13 + 1000/1200 ≈
        // -12.167.
        Car.velocity = new Vector3(-13, 0, 0);
        Frames(1);
        Assert.Equal(-13 + 1000f / 1200, Car.velocity.x, 3);
    }

    [Fact]
    public void OnePressGivesOneDelayedParticleBurstOnlyInsideTheSpeedWindow()
    {
        Frames(1);
        var particle = Get<ParticleSystem>("Car/Particle");
        // At speed 5 the press falls outside the speed window, so no burst is scheduled even over
        // 60 frames.
        Car.velocity = new Vector3(-5, 0, 0);
        Do("click Car onGas", "frames 60", "click Car onBreak");
        Assert.DoesNotContain("Particle Called", Printed());
        // At 3.5 the same press is inside the window. The log shows one call, but the particles
        // start only after more than 20 and fewer than 50 frames.
        Car.velocity = new Vector3(-3.5f, 0, 0);
        Do("click Car onGas", "frames 20");
        Assert.Equal(1, Count(Printed(), "Particle Called"));
        Assert.False(particle.isPlaying);
        Frames(30);
        Assert.True(particle.isPlaying && particle.enableEmission);
    }

    [Fact]
    public void CameraIsPulledBackTo59Point9PastZ60()
    {
        Frames(1);
        Transform camera = Find("Main Camera").transform;
        // Moving the camera to z 70 tests the clamp, and one frame later it sits at 59.9.
        camera.position = new Vector3(camera.position.x, camera.position.y, 70);
        Frames(1);
        Assert.Equal(59.9f, camera.position.z, 3);
    }

    [Fact]
    public void CoinAddsOneSavedAndShownAndGoes()
    {
        Frames(1);
        // Every effect is stopped first, so the isPlaying check below can only be true because of
        // this coin.
        StopSounds();
        Do("trigger Car Coin", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("coin"));
        Assert.Equal("1", Get<Text>("Canvas/ChooseCarUI/TotalCoins").text);
        Assert.True(BGSound.Instance.CoinSound.isPlaying);
        Assert.Null(Find("RampRoot/Ramp/Coin"));
    }

    [Fact]
    public void TriggersSpawnTheNextPiecesOnceAndRemovePassedOnes()
    {
        Frames(1);
        // The second trigger of the same piece adds nothing, because the first one disables that
        // piece's collider.
        Do("trigger Car/PlayerTrigger RampClone", "trigger Car/PlayerTrigger RampClone");
        Transform ramps = Find("RampRoot").transform;
        Assert.False(Get<Collider>("RampRoot/Ramp/RampClone").enabled);
        Assert.Equal(3, ramps.childCount);
        // The spawned ramps sit 40 apart along negative x, and the new pole shows the score for
        // the next gate, 2.
        Assert.Equal(-30, ramps.GetChild(1).position.x, 3);
        Assert.Equal(-70, ramps.GetChild(2).position.x, 3);
        Assert.Equal("2", ramps.GetChild(2).Find("DistancePolePart01/NextScore").GetComponent<TextMesh>().text);

        Do("trigger Car/PlayerTrigger Hill", "trigger Car/PlayerTrigger StoneClone", "trigger Car/PlayerTrigger SnowClone");
        // Each of the other piece types spawns at its own fixed x.
        Assert.Equal(-380, Find("Hill(Clone)").transform.position.x);
        Assert.Equal(-59.9f, Find("Stone(Clone)").transform.position.x, 3);
        Assert.Equal(-11440, Find("SnowTrack(Clone)").transform.position.x);

        // Destruction is deferred, so one frame passes before the check that the passed pieces are
        // gone and the ramp count fell from 3 to 2.
        Do("trigger Car/PlayerTrigger RampDestroy", "trigger Car/PlayerTrigger HillDestroy",
            "trigger Car/PlayerTrigger StoneDestroy", "trigger Car/PlayerTrigger SnowDestroy", "frames 1");
        Assert.Equal(2, ramps.childCount);
        Assert.Null(Find("RampRoot/Ramp"));
        Assert.Null(Find("Hill"));
        Assert.Null(Find("Stone"));
        Assert.Null(Find("SnowTrack"));

        // Each trigger appends one ramp, so 2 + 100 gives 102 children, and the last pole reads
        // "102".
        for (int i = 0; i < 100; i++)
        {
            Do("trigger Car/PlayerTrigger RampClone");
        }
        // The test accepts any count from 30 to 70, so the number of coins may vary from ramp to
        // ramp.
        int coins = GameObject.FindGameObjectsWithTag("Coin").Length;
        Assert.InRange(coins, 30, 70);
        Assert.Equal("102", ramps.GetChild(101).Find("DistancePolePart01/NextScore").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void GateCountsOnceAndSavesAndShowsABeatenBest()
    {
        Frames(1);
        StopSounds();
        // One real pass sets the score to 1, marks the gate passed and disables its collider.
        // Because the best starts at 0, it also saves 1 as the new best and shows it in every best
        // label.
        Do("trigger Car/PlayerTrigger ScoreUpper");
        Assert.True(Active("RampRoot/Ramp/ScoreUpper/Passed"));
        Assert.False(Get<Collider>("RampRoot/Ramp/ScoreUpper").enabled);
        Assert.True(BGSound.Instance.ScoreSound.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("best_score"));
        Assert.Equal(new[] { "1", "1" }, Texts("Canvas/RuntimeUI/RunCurrentScore", "Canvas/GameOverUI/GameOverScore"));
        Assert.Equal(new[] { "BEST 1", "BEST SCORE: 1", "1" }, Texts("Canvas/MainPageUI/MainScore", "Canvas/GameOverUI/GameOverScore/Best", "Canvas/RuntimeUI/BestScore"));
    }

    [Fact]
    public void BestIsKeptUntilBeatenAndAchievementsUnlockAtExactlyTenToFifty()
    {
        Prefs(("best_score", 2));
        Load();
        Frames(1);
        // Two points only equal the saved best of 2, so the best is left unchanged.
        Point();
        Point();
        Assert.Equal(2, PlayerPrefs.GetInt("best_score"));
        Assert.Equal("BEST 2", Get<Text>("Canvas/MainPageUI/MainScore").text);
        // The third point beats it, and the saved and shown best move to 3.
        Point();
        Assert.Equal(3, PlayerPrefs.GetInt("best_score"));
        Assert.Equal("BEST 3", Get<Text>("Canvas/MainPageUI/MainScore").text);

        // 52 more points take the score to 55, passing each multiple of ten from 10 to 50 exactly
        // once, so five unlocks are logged and none twice.
        for (int i = 3; i < 55; i++)
        {
            Point();
        }
        string printed = Printed();
        Assert.Equal(5, Count(printed, "achievement ACHIEVEMENT_ID_SCORE_"));
        foreach (int n in new[] { 10, 20, 30, 40, 50 })
        {
            Assert.Equal(1, Count(printed, "ACHIEVEMENT_ID_SCORE_" + n + " unlocked"));
        }
    }

    [Fact]
    public void RampEndsTheRunOnceAndSubmitsTheBest()
    {
        Prefs(("best_score", 4));
        Load();
        Play();
        // Clears the menu and play output, so the counts below cover only the ramp hits.
        Printed();
        // The ramp is hit twice but the run ends once: one "Triggered", one submit and one banner.
        Do("trigger Car Ramp", "trigger Car Ramp");
        string printed = Printed();
        Assert.Equal(1, Count(printed, "Triggered"));
        // The submitted value is the saved best of 4, not this run's score of 0.
        Assert.Contains("Score Submit Result for leaderboard LEADERBOARD_ID_BEST_SCORE :submitted 4", printed);
        Assert.Equal(1, Count(printed, "AdMob: banner shown"));
        Assert.False(Active("Canvas/RuntimeUI/AccelatorButton"));
        Vector3 camera = Find("Main Camera").transform.position;
        // After game over the camera no longer follows the car.
        Frames(40);
        Assert.Equal(camera, Find("Main Camera").transform.position);
        // After 40 frames the best label has slid out to x 724, the run UI is hidden, the
        // game-over UI shows and the car's sound is off.
        Assert.Equal(724, X("Canvas/RuntimeUI/BestScore"));
        Assert.False(Active("Canvas/RuntimeUI"));
        Assert.True(Active("Canvas/GameOverUI"));
        Assert.False(Get<AudioSource>("Car").enabled);
        // Another 40 frames slide the game-over score and buttons into place.
        Frames(40);
        Assert.Equal(-4, X("Canvas/GameOverUI/GameOverScore"));
        Assert.Equal(-645, Y("Canvas/GameOverUI/GameOverButtons"));
    }

    [Fact]
    public void GameOverCloseDoesTheUiStepsWithoutSubmitting()
    {
        Play();
        Printed();
        // Calling GameOverClose directly goes through the same UI steps as a crash: the banner,
        // the camera stop, the hidden accelerator and the game-over panel. It submits no score.
        Do("click Car GameOverClose", "frames 40");
        string printed = Printed();
        Assert.DoesNotContain("Score Submit", printed);
        Assert.Contains("AdMob: banner shown", printed);
        Assert.False(SmoothFollow.Instance.check);
        Assert.False(Active("Canvas/RuntimeUI/AccelatorButton"));
        Assert.True(Active("Canvas/GameOverUI"));
    }

    [Fact]
    public void RestartReloadsTheSceneWithARandomThemeAndNoScore()
    {
        Play();
        // Scores one point and crashes, so the restart has something to clear.
        Do("trigger Car/PlayerTrigger ScoreUpper", "trigger Car Ramp", "frames 40");
        GameObject canvas = Find("Canvas");
        Do("click Canvas GameOverUIOver", "frames 40");
        // The reload destroyed the old Canvas, and a destroyed engine object compares as false.
        Assert.False(canvas);
        // Restart writes a theme of 0 or 1 and sets the saved current score to zero.
        Assert.True(Host.Prefs.ContainsKey("Theme"));
        Assert.InRange(PlayerPrefs.GetInt("Theme"), 0, 1);
        Assert.Equal(0, PlayerPrefs.GetInt("current_score"));
        // The static run score is reset only once the new scene's scripts have run a frame.
        Frames(1);
        Assert.Equal(0, CloneTrack.currentScoreVal);
        Assert.True(Active("Canvas/MainPageUI"));
    }

    [Fact]
    public void ShareSendsTheBestScoreWithTheScreenshotOnlyAfterAGameOver()
    {
        Prefs(("best_score", 7));
        Load();
        Frames(1);
        Printed();
        // Before any crash the share button does nothing.
        Do("click Car ShareButtonClick");
        Assert.DoesNotContain("Share", Printed());
        // After the crash it shares a message with the saved best of 7 and a 720×1280 screenshot.
        Do("trigger Car Ramp", "click Car ShareButtonClick");
        Assert.Contains("Share (Share): Can you beat my score? My best score is 7 Download it now https://games.example/download [image 720x1280]", Printed());
    }

    [Fact]
    public void TempTurnsDynamicThenGoesAndWaterLiftsAndFreezesTheCar()
    {
        Frames(1);
        var temp = Get<Rigidbody>("RampRoot/Ramp/Temp");
        // Touching the temp piece keeps it kinematic for at least 19 frames, turns it dynamic by
        // frame 21 and destroys it within 80 more frames.
        Do("trigger Car Temp", "frames 19");
        Assert.True(temp.isKinematic);
        Frames(2);
        Assert.False(temp.isKinematic);
        Frames(80);
        Assert.False(temp);

        // Water turns off the car's gravity and lifts it. By 150 frames the car rests at local y
        // 4.77 and is made kinematic.
        Do("trigger Car Water");
        Assert.False(Car.useGravity);
        Frames(80);
        Assert.InRange(Find("Car").transform.localPosition.y, 2.76f, 2.84f);
        Frames(70);
        Assert.Equal(4.77f, Find("Car").transform.localPosition.y, 3);
        Assert.True(Car.isKinematic);
    }

    [Fact]
    public void ScoreGateCountsOnceAndANewRunStartsFromOneBelowTheSavedBest()
    {
        Prefs(("best_score", 5));
        Load();
        Frames(1);
        // The gate is triggered by the player from the gate's own side. It marks itself passed,
        // shows a score of 1 and then removes its ScoreManager component.
        Do("trigger ScoreGate Player", "frames 1");
        Assert.True(Active("ScoreGate/Passed"));
        Assert.Equal("1", Get<Text>("Canvas/RuntimeUI/RunCurrentScore").text);
        Assert.Null(Get<ScoreManager>("ScoreGate"));
        Printed();
        // With the component gone the message finds no receiver, and the engine reports that in
        // the log.
        Do("trigger ScoreGate Player");
        Assert.Contains("has no receiver", Printed());

        // After a reload one gate again shows a score of 1. That is below the saved best of 5,
        // which stays as it was.
        Load();
        Frames(1);
        Do("trigger ScoreGate Player");
        Assert.Equal("1", Get<Text>("Canvas/RuntimeUI/RunCurrentScore").text);
        Assert.Equal(5, PlayerPrefs.GetInt("best_score"));
        Assert.Equal("BEST 5", Get<Text>("Canvas/MainPageUI/MainScore").text);
    }
}
