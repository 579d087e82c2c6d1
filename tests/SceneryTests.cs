/*
 * Checks the look of the scene: the two colour themes read from the Theme pref, the moving
 * decorations, the spare drive scripts that push their own bodies, and the fire, explosion and
 * smoke effects. Each test sets any pref it needs, reloads and then counts frames, so timed
 * motions are compared at known points.
 */
using UnityEngine;
using Xunit;

/// <summary>Themes, decorations, the spare drive scripts and the effects.</summary>
public class SceneryTests : GameTest
{
    /// <summary>
    /// Returns the name of the main texture on the shared material, which is what the theme swaps.
    /// </summary>
    static string Texture(string path) => Get<Renderer>(path).sharedMaterial.mainTexture.name;

    [Fact]
    public void ThemeOneIsOrangeWithoutStonesAndThemeZeroBlueWithThem()
    {
        // Theme 1 picks the orange textures and road texture, tints the snow track and hides the
        // hill's stones. Theme 0 below gives blue textures, a white tint and visible stones.
        Prefs(("Theme", 1));
        Load();
        Frames(1);
        Assert.Equal("GroundOrange", Texture("Ground"));
        Assert.Equal("HillOrange", Texture("Hill"));
        Assert.Same(Get<GameLookUp>("Road").ThemeOrange[0], Get<Renderer>("Road").sharedMaterial.mainTexture);
        Assert.Equal(new Color(0.76f, 0.68f, 0, 1), Get<Renderer>("SnowTrack").sharedMaterial.GetColor("_CarColor"));
        Assert.False(Find("Hill/Stones").activeSelf);

        Prefs(("Theme", 0));
        Load();
        Frames(1);
        Assert.Equal("GroundBlue", Texture("Ground"));
        Assert.Equal("HillBlue", Texture("Hill"));
        Assert.Same(Get<GameLookUp>("Road").ThemeBlue[0], Get<Renderer>("Road").sharedMaterial.mainTexture);
        Assert.Equal(Color.white, Get<Renderer>("SnowTrack").sharedMaterial.GetColor("_CarColor"));
        Assert.True(Find("Hill/Stones").activeSelf);
    }

    [Fact]
    public void BlockerBobsCoinSpinsAndEggHoldsItsAngles()
    {
        Transform blocker = Find("RampRoot/Ramp/Blocker").transform;
        // The blocker rises to between 0.25 and 0.27 by frame 20, is back at 0 by frame 42 and
        // rises again later.
        Frames(20);
        Assert.InRange(blocker.localPosition.y, 0.25f, 0.2701f);
        Frames(22);
        Assert.Equal(0, blocker.localPosition.y, 3);
        Frames(70);
        Assert.True(blocker.localPosition.y > 0.05f);

        Transform coin = Find("RampRoot/Ramp/Coin").transform;
        float angle = coin.eulerAngles.y;
        Frames(5);
        Assert.NotEqual(angle, coin.eulerAngles.y);

        // Whatever rotation is set, one frame later the egg is back at y 90 and z 0.
        Transform egg = Find("Watermalon").transform;
        egg.rotation = Quaternion.Euler(0, 30, 40);
        Frames(1);
        Assert.Equal(90, egg.eulerAngles.y, 2);
        Assert.Equal(0, egg.eulerAngles.z, 2);
    }

    [Fact]
    public void SpareDriveScriptsPushTheirBodies()
    {
        Frames(1);
        Transform spare = Find("CarController").transform;
        float z = spare.position.z;
        Frames(1);
        // Before gas the spare controller does not move. Once gas has been held, a later frame's
        // step is larger than an earlier one, so it is speeding up.
        Assert.Equal(0, spare.position.z - z);
        Do("click CarController onGas", "frames 10");
        z = spare.position.z;
        Frames(1);
        float step = spare.position.z - z;
        Frames(10);
        z = spare.position.z;
        Frames(1);
        Assert.True(spare.position.z - z > step);

        var wheel = Get<Rigidbody>("TestCar/wRL");
        Do("click TestCar onGas", "frames 1");
        // Each frame of gas adds 10 × 0.025 = 0.25 to the wheel's x speed. Tilted to 310 on x it
        // adds 1.5 times that, 0.375, and with the body at speed 18 it adds nothing.
        Assert.Equal(10 * 0.025f, wheel.velocity.x, 4);
        Find("TestCar").transform.rotation = Quaternion.Euler(310, 0, 0);
        wheel.velocity = Vector3.zero;
        Frames(1);
        Assert.Equal(1.5f * 10 * 0.025f, wheel.velocity.x, 4);
        Get<Rigidbody>("TestCar").velocity = new Vector3(18, 0, 0);
        wheel.velocity = Vector3.zero;
        Frames(1);
        Assert.Equal(0, wheel.velocity.x);

        var temp = Get<Rigidbody>("TempCar");
        float vz = temp.velocity.z;
        // Holding the up key for four frames adds 4 × 0.25 = 1 to the temp car's forward speed.
        // The key is released here, and Dispose releases it too.
        Do("key UpArrow down", "frames 4", "key UpArrow up", "frames 1");
        Assert.Equal(vz + 4 * 10 * 0.025f, temp.velocity.z, 3);
    }

    [Fact]
    public void EffectsPushScaleExtinguishFlickerAndPlaySmoke()
    {
        Frames(2);
        var explosion = Get<ParticleSystem>("Explosion");
        // The explosion sets its size, speed and lifetime and plays. It pushes the temp car by 4 ×
        // 2 × (1 - 5/20) = 6 and leaves the test car at rest.
        Assert.Equal(new[] { 2, 2, 1.5f }, new[] { explosion.startSize, explosion.startSpeed, explosion.startLifetime });
        Assert.True(explosion.isPlaying);
        Assert.Equal(4 * 2 * (1 - 5 / 20f), Get<Rigidbody>("TempCar").velocity.x, 3);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("TestCar").velocity);

        var light = Get<Light>("Fire/Light");
        float intensity = light.intensity;
        Frames(3);
        // The fire light flickers between 0 and 2 and wanders less than 0.87 from one unit up.
        // After extinguishing, emission and the light stop, and the intensity stays put.
        Assert.NotEqual(intensity, light.intensity);
        Assert.InRange(light.intensity, 0, 2);
        Assert.InRange((Find("Fire/Light").transform.localPosition - Vector3.up).magnitude, 0, 0.87f);
        Do("click Fire Extinguish", "click Fire/Light Extinguish");
        Assert.False(Get<ParticleSystem>("Fire").enableEmission);
        Assert.False(light.enabled);
        intensity = light.intensity;
        Frames(3);
        Assert.Equal(intensity, light.intensity);

        var smoke = Get<AudioSource>("Smoke");
        // The smoke plays one of the two hiss clips.
        Assert.True(smoke.isPlaying);
        Assert.Contains(smoke.clip.name, new[] { "Hiss1", "Hiss2" });
    }
}
