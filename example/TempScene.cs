// The scene "TempScene 1", built in code: the objects, tags and inspector values that the game's
// scripts look up. Art is blank: materials, textures and clips carry names only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// Program registers Build as the builder of the scene named Name; each call makes a whole new set
/// of objects and wires the scripts' fields to them.
/// </summary>
public static class TempScene
{
    public const string Name = "TempScene 1";

    public static void Build()
    {
        // The material cache is static and outlives a build, so it is emptied first; otherwise a
        // rebuilt scene would share materials with the old one.
        materials.Clear();
        GameObject bg = Make("BGSound", null);
        var sound = bg.AddComponent<BGSound>();
        // Each Audio call adds a further AudioSource to the same object, so BGSound ends up with
        // three sources, one per clip.
        sound.BTSound = Audio(bg, "BTSound");
        sound.ScoreSound = Audio(bg, "ScoreSound");
        sound.CoinSound = Audio(bg, "CoinSound");

        // The canvas: menu, in-game, game-over and vehicle-choice panels.
        GameObject canvas = Ui("Canvas", null, 0, 0);
        var ui = canvas.AddComponent<AnimateUI>();
        ui.LEADERBOARD_ID = "LEADERBOARD_ID_BEST_SCORE";
        ui.MainPageUI = Ui("MainPageUI", canvas, 0, 0);
        ui.MainButtons = Ui("MainButtons", ui.MainPageUI, 0, -645);
        ui.MainScore = Ui("MainScore", ui.MainPageUI, -4, 0, typeof(Text));
        ui.Logo = Ui("Logo", ui.MainPageUI, 0, 555);
        ui.SoundON = Ui("SoundON", ui.MainPageUI, 0, 0);
        ui.SoundOFF = Ui("SoundOFF", ui.MainPageUI, 0, 0);
        GameObject played = Ui("GamesPlayed", ui.MainPageUI, 0, 0, typeof(Text));

        // The run, game-over and car-choice panels start inactive, so only the main page is shown
        // when the scene opens.
        ui.RuntimeUI = Ui("RuntimeUI", canvas, 0, 0, null, false);
        ui.RunCurrentScore = Ui("RunCurrentScore", ui.RuntimeUI, -724, 0, typeof(Text));
        ui.BestScore = Ui("BestScore", ui.RuntimeUI, -724, 0, typeof(Text));
        ui.AccelatorButton = Ui("AccelatorButton", ui.RuntimeUI, 0, 0, null, false);

        ui.GameOverUI = Ui("GameOverUI", canvas, 0, 0, null, false);
        ui.GameOverScore = Ui("GameOverScore", ui.GameOverUI, -724, 0, typeof(Text));
        // This text is nested in GameOverScore and goes into the best-score array below, not the
        // current one.
        GameObject overBest = Ui("Best", ui.GameOverScore, 0, 0, typeof(Text));
        ui.GameOverButtons = Ui("GameOverButtons", ui.GameOverUI, 0, -1104);

        ui.ChooseCarUI = Ui("ChooseCarUI", canvas, 0, 0, null, false);
        ui.ChooseCarButtons = Ui("ChooseCarButtons", ui.ChooseCarUI, 0, -1104);
        // One coins text serves both the car script, as a Text, and the shop, as its GameObject.
        var coins = Ui("TotalCoins", ui.ChooseCarUI, 0, 0, typeof(Text)).GetComponent<Text>();
        ui.CarPanel = Ui("CarPanel", ui.ChooseCarUI, 0, 0);
        ui.WatermalonPanel = Ui("WatermalonPanel", ui.ChooseCarUI, 0, 0);

        // The same two arrays go to CloneTrack and to ScoreManager, so both write to the same Text
        // components: the current score on the run and game-over panels, the best on the main,
        // game-over and run panels.
        Text[] current = { ui.RunCurrentScore.GetComponent<Text>(), ui.GameOverScore.GetComponent<Text>() };
        Text[] best = { ui.MainScore.GetComponent<Text>(), overBest.GetComponent<Text>(), ui.BestScore.GetComponent<Text>() };
        // Only the current-score texts get a starting "0"; the best-score texts keep a null text.
        foreach (Text text in current) text.text = "0";

        GameObject camera = Make("Main Camera", null, typeof(Camera));
        camera.transform.position = new Vector3(-9.33f, 10.35f, 44.63f);
        ui.MainCamera = camera;
        ui.MainCamera2 = Make("Main Camera 2", null, typeof(Camera));
        ui.MainCamera2.SetActive(false);

        // The car with its egg, and the shop that dresses them.
        GameObject car = Make("Car", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(Renderer));
        car.tag = "Player";
        car.transform.position = new Vector3(-0.81f, 10.44f, 0);
        car.transform.rotation = Quaternion.Euler(0, -90, 0);
        car.GetComponent<Rigidbody>().mass = 1200;
        car.GetComponent<AudioSource>().clip = new AudioClip { name = "Engine" };
        // The chained assignment keeps the new material in carMaterial, so the shop later changes
        // the very material the car's renderer holds.
        var carMaterial = car.GetComponent<Renderer>().sharedMaterial = new Material("Car");
        var drive = car.AddComponent<SimpleCarController>();
        // Each axle adds two WheelColliders as children of the car, named from the axle, such as
        // FrontLeftWheel and RearRightWheel.
        drive.axleInfos = new List<AxleInfo> { Axle(car, "Front"), Axle(car, "Rear") };
        drive.CarRigidbody = car.GetComponent<Rigidbody>();
        drive.MainCam = camera.GetComponent<Camera>();
        drive.gamePlayed = played.GetComponent<Text>();
        drive.particle = Make("Particle", car.transform, typeof(ParticleSystem));
        drive.coinsText = coins;
        var gameOver = car.AddComponent<GameOver>();
        gameOver.aui = ui;
        gameOver.car = car;
        // The car's trigger child carries CloneTrack, which gets the score arrays here and the
        // track templates further down.
        var track = Make("PlayerTrigger", car.transform, typeof(BoxCollider)).AddComponent<CloneTrack>();
        track.currentScore = current;
        track.bestScore = best;

        var follow = camera.AddComponent<SmoothFollow>();
        follow.target = car.transform;
        follow.aui = ui;

        // The egg is a separate root object, not a child of the car, and is handed to the UI and
        // the shop as such.
        GameObject egg = Make("Watermalon", null, typeof(Rigidbody), typeof(Renderer), typeof(FreezeRotation));
        egg.transform.position = new Vector3(0.32f, 11.22f, 0);
        egg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        egg.GetComponent<Rigidbody>().mass = 900;
        var eggMaterial = egg.GetComponent<Renderer>().sharedMaterial = new Material("Egg");
        ui.Car = car;
        ui.Watermalon = egg;

        var shop = Make("Shop", null).AddComponent<CarEggTextureControl>();
        shop.CarMaterial = carMaterial;
        shop.EggMaterial = eggMaterial;
        // Twenty textures per kind, named Car1 to Car20 and Egg1 to Egg20, as many as the buttons
        // that Buttons makes for each panel.
        shop.CarTextures = Enumerable.Range(1, 20).Select(i => new Texture { name = "Car" + i }).ToArray();
        shop.EggTextures = Enumerable.Range(1, 20).Select(i => new Texture { name = "Egg" + i }).ToArray();
        shop.Car = car;
        shop.Egg = egg;
        shop.CarAllButtons = Buttons(ui.CarPanel);
        shop.EggAllButtons = Buttons(ui.WatermalonPanel);
        shop.TotalCoinsText = coins.gameObject;

        // The track: the first ramp, the templates CloneTrack copies, and one of each piece placed.
        GameObject rampRoot = Make("RampRoot", null);
        rampRoot.tag = "RampRoot";
        // The first ramp is a child of the object tagged RampRoot; the templates and the placed
        // pieces below are not.
        Ramp(rampRoot.transform).transform.localPosition = new Vector3(10, 0.04328127f, 5);
        GameObject prefabs = Make("Prefabs", null);
        // An inactive Prefabs parent leaves the templates inactive in the hierarchy, so
        // OverlapSphere skips them, while Build still hands them to CloneTrack.
        prefabs.SetActive(false);
        track.track = new[] { Ramp(prefabs.transform) };
        track.Hill = Hill(prefabs.transform);
        track.Stone = Stone(prefabs.transform);
        track.Snow = Snow(prefabs.transform);
        // One of each piece also stands in the world as a root object, at its own position.
        Hill(null).transform.position = new Vector3(20, 34.5f, -455);
        Stone(null).transform.position = new Vector3(-6.9f, 1.3f, 12.5f);
        Snow(null).transform.position = new Vector3(0, 0, -29);

        var ground = Make("Ground", null, typeof(Renderer)).AddComponent<DownMaterialChange>();
        ground.GetComponent<Renderer>().sharedMaterial = new Material("Ground");
        ground.ThemeBlue = new Texture { name = "GroundBlue" };
        ground.ThemeOrange = new Texture { name = "GroundOrange" };
        var road = Make("Road", null, typeof(Renderer)).AddComponent<GameLookUp>();
        road.GetComponent<Renderer>().sharedMaterial = new Material("Road");
        // Both road themes get a texture of the same name.
        road.ThemeBlue = new[] { new Texture { name = "Road" } };
        road.ThemeOrange = new[] { new Texture { name = "Road" } };

        // Effects, far from the track; the explosion pushes the spare TempCar beside it.
        GameObject explosion = Make("Explosion", null, typeof(ParticleSystem), typeof(ParticleSystemMultiplier), typeof(ExplosionPhysicsForce));
        // The spare TempCar, placed at x 205, stands 5 units from the explosion.
        explosion.transform.position = new Vector3(200, 0, 0);
        explosion.GetComponent<ParticleSystemMultiplier>().multiplier = 2;
        GameObject fire = Make("Fire", null, typeof(ParticleSystem), typeof(ExtinguishableParticleSystem));
        fire.transform.position = new Vector3(0, 0, -100);
        Make("Light", fire.transform, typeof(Light), typeof(FireLight));
        GameObject smoke = Make("Smoke", null, typeof(AudioSource));
        smoke.transform.position = new Vector3(0, 0, -100);
        smoke.AddComponent<SmokeParticles>().extinguishSounds = new[] { new AudioClip { name = "Hiss1" }, new AudioClip { name = "Hiss2" } };

        // This gate is untagged, unlike the ScoreUpper gates built inside each ramp, and its
        // ScoreManager gets the same score arrays as CloneTrack.
        GameObject gate = Gate("ScoreGate", "Untagged", null);
        gate.transform.position = new Vector3(-20, 0, 5);
        var scores = gate.AddComponent<ScoreManager>();
        scores.currentScore = current;
        scores.bestScore = best;

        // The spare drive scripts.
        Make("CarController", null, typeof(CarController)).transform.position = new Vector3(0, 0, 300);
        GameObject testCar = Make("TestCar", null, typeof(Rigidbody), typeof(Test));
        testCar.transform.position = new Vector3(300, 0, 0);
        // wRL is a child rigidbody of TestCar, handed to Test as its field.
        testCar.GetComponent<Test>().wRL = Make("wRL", testCar.transform, typeof(Rigidbody)).GetComponent<Rigidbody>();
        GameObject tempCar = Make("TempCar", null, typeof(Rigidbody), typeof(BoxCollider), typeof(TempScript));
        tempCar.transform.position = new Vector3(205, 0, 0);
        tempCar.GetComponent<TempScript>().thrust = 10;
    }

    /// <summary>
    /// Make adds the given components, sets the parent and zeroes the local position, so a child
    /// starts at its parent's origin and a root object at the world origin until a caller moves it.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.parent = parent;
        g.transform.localPosition = Vector3.zero;
        return g;
    }

    static GameObject Ui(string name, GameObject parent, float x, float y, Type component = null, bool active = true)
    {
        // RectTransform always comes first and a null component is dropped, so a call with no
        // component asks for [RectTransform] and one with typeof(Text) for [RectTransform, Text].
        GameObject g = Make(name, parent?.transform, new[] { typeof(RectTransform), component }.Where(t => t != null).ToArray());
        g.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The tag set here is what the game's scripts and the trigger command find objects by, so each
    /// tag name passed in must stay as it is.
    /// </summary>
    static GameObject Trigger(string name, string tag, Transform parent)
    {
        GameObject g = Make(name, parent, typeof(BoxCollider));
        g.tag = tag;
        return g;
    }

    static AudioSource Audio(GameObject owner, string clip)
    {
        var source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static AxleInfo Axle(GameObject car, string name) => new AxleInfo
    {
        leftWheel = Make(name + "LeftWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>(),
        rightWheel = Make(name + "RightWheel", car.transform, typeof(WheelCollider)).GetComponent<WheelCollider>(),
    };

    /// <summary>Buttons named 1 to 20, each with a Lock and a price shown and its RightTick off.</summary>
    static GameObject[] Buttons(GameObject panel) => Enumerable.Range(1, 20).Select(i =>
    {
        GameObject button = Ui(i.ToString(), panel, 0, 0);
        Ui("Lock", button, 0, 0);
        Ui("CoinAndValue", button, 0, 0);
        Ui("RightTick", button, 0, 0, null, false);
        return button;
    }).ToArray();

    /// <summary>A score gate: a trigger with three children, the third shown once it is passed.</summary>
    static GameObject Gate(string name, string tag, Transform parent)
    {
        GameObject gate = Trigger(name, tag, parent);
        Make("Left", gate.transform);
        Make("Right", gate.transform);
        Make("Passed", gate.transform).SetActive(false);
        return gate;
    }

    static GameObject Ramp(Transform parent)
    {
        // Every call builds a full ramp with its own triggers, so the placed ramp and the template
        // each have one of each.
        GameObject ramp = Make("Ramp", parent);
        // Shared gives the same Snow material to every ramp built in one Build, the template
        // included.
        Make("Snow01", ramp.transform, typeof(Renderer)).GetComponent<Renderer>().sharedMaterial = Shared("Snow");
        // NextScore is the TextMesh inside the pole child, two levels below the ramp.
        Make("NextScore", Make("DistancePolePart01", ramp.transform).transform, typeof(TextMesh));
        Trigger("Coin", "Coin", ramp.transform).AddComponent<RotateCoin>();
        Trigger("RampClone", "RampClone", ramp.transform);
        Trigger("RampDestroy", "RampDestroy", ramp.transform);
        Gate("ScoreUpper", "ScoreUpper", ramp.transform);
        Trigger("RampBody", "Ramp", ramp.transform);
        // The Temp trigger's rigidbody is kinematic, so AddForce and explosions leave its velocity
        // unchanged.
        Trigger("Temp", "Temp", ramp.transform).AddComponent<Rigidbody>().isKinematic = true;
        Trigger("Water", "Water", ramp.transform);
        // The blocker carries a script but no collider.
        Make("Blocker", ramp.transform).AddComponent<MoveYBlocker>();
        return ramp;
    }

    static GameObject Hill(Transform parent)
    {
        GameObject hill = Make("Hill", parent, typeof(Renderer));
        hill.GetComponent<Renderer>().sharedMaterial = Shared("Hill");
        var look = hill.AddComponent<GameLookUpHill>();
        look.ThemeBlue = new Texture { name = "HillBlue" };
        look.ThemeOrange = new Texture { name = "HillOrange" };
        // The stones object is a child of the hill, handed to GameLookUpHill, and starts inactive.
        look.stones = Make("Stones", hill.transform);
        look.stones.SetActive(false);
        Trigger("HillTrigger", "Hill", hill.transform);
        // The destroy trigger sits in an End child which, like every child from Make, is at the
        // piece's origin; Stone and Snow do the same.
        Trigger("HillDestroy", "HillDestroy", Make("End", hill.transform).transform);
        return hill;
    }

    static GameObject Stone(Transform parent)
    {
        GameObject stone = Make("Stone", parent);
        Trigger("StoneClone", "StoneClone", stone.transform);
        Trigger("StoneDestroy", "StoneDestroy", Make("End", stone.transform).transform);
        return stone;
    }

    static GameObject Snow(Transform parent)
    {
        GameObject snow = Make("SnowTrack", parent, typeof(Renderer));
        snow.GetComponent<Renderer>().sharedMaterial = Shared("SnowTrack");
        snow.AddComponent<GameLookSnow>();
        Trigger("SnowClone", "SnowClone", snow.transform);
        Trigger("SnowDestroy", "SnowDestroy", Make("End", snow.transform).transform);
        return snow;
    }

    /// <summary>
    /// Shared fills this cache by name: the first Shared("Snow") makes the material and every later
    /// call in the same build returns that one.
    /// </summary>
    static readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

    /// <summary>One material asset per name, shared by every piece that uses it.</summary>
    static Material Shared(string name) =>
        materials.TryGetValue(name, out Material m) ? m : materials[name] = new Material(name);
}
