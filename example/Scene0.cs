// The assets and scene 0 of the game, built through the Unity stand-in (stubs/UnityEngine) in place of the editor's scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DynamicFogAndMist;

public static class Scene0
{
    /// <summary>
    /// Index-matched with ColourNames; Program.Name finds a colour's name by its index here.
    /// </summary>
    public static readonly Color[] Colours = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
    public static readonly string[] ColourNames = { "red", "green", "blue" };
    /// <summary>The ball's distance from the tunnel's centre.</summary>
    public const float Radius = 0.871f;
    /// <summary>
    /// Build assigns this on each load of scene 0, so it names the ball of the latest build.
    /// </summary>
    public static GameObject Ball;
    static GameObject gate, gem, colourGate, levelEnd;
    static Material ballMaterial, blank;
    static Theme[] themes;
    static AdPair[] adPairs;
    static AudioClip[] clips;

    /// <summary>Makes the assets, registers scene 0, loads it and runs its first frame.</summary>
    public static void Setup()
    {
        EngineHost.Reset();
        ballMaterial = new Material("ball");
        blank = new Material("blank");
        themes = new[]
        {
            new Theme { tag = "dusk", tunnelMaterial = new Material("dusk tunnel"), color = new Color(1, 0.5f, 0.3f), color2 = new Color(0.3f, 0.1f, 0.4f) },
            new Theme { tag = "sea", tunnelMaterial = new Material("sea tunnel"), color = new Color(0.2f, 0.6f, 1), color2 = new Color(0, 0.2f, 0.4f) },
        };
        adPairs = new[]
        {
            new AdPair { adImage = new Sprite { name = "ad A" }, adPath = "https://ads.example/a" },
            new AdPair { adImage = new Sprite { name = "ad B" }, adPath = "https://ads.example/b" },
        };
        // These names must match the ones AudioManager plays (Hit, PerfectPass, LevelEnd, Coin,
        // ColorChange); Build wraps each clip in a Sound of the same name.
        clips = new[] { "Hit", "PerfectPass", "LevelEnd", "Coin", "ColorChange" }.Select(n => new AudioClip { name = n }).ToArray();

        // The gate: three sections on the tunnel's lower arc, 34 degrees apart, each with a sensor reaching further along z.
        gate = new GameObject("gate");
        gate.AddComponent<hurrdle>().colorsList.AddRange(Colours);
        // The side sections sit on the circle of Radius, 34 degrees from the bottom: 0.871 × sin
        // 34° ≈ 0.487 across and 0.871 × cos 34° ≈ 0.722 down; the middle one is straight down at
        // -Radius, where the ball starts.
        foreach (var (name, x, y) in new[] { ("left", -0.487f, -0.722f), ("middle", 0f, -Radius), ("right", 0.487f, -0.722f) })
        {
            // Sections are solid, not triggers, so the ball meets them with OnCollisionEnter; the
            // sensor child is solid too, 0.6 deep against the section's 0.2, and has the same
            // hurrdle tag.
            var section = Box<MeshCollider>(name, "hurrdle", gate, new Vector3(x, y, 0), new Vector3(0.45f, 0.45f, 0.2f));
            Box<BoxCollider>("sensor", "hurrdle", section, Vector3.zero, new Vector3(0.45f, 0.45f, 0.6f));
        }
        // A trigger, so the ball gets OnTriggerEnter for it; the GemRotater and child particles
        // are part of every copy the pools make.
        gem = Box<BoxCollider>("gem", "gem", null, Vector3.zero, Vector3.one * 0.2f, true);
        gem.AddComponent<GemRotater>();
        Child("gem particles", gem).AddComponent<ParticleSystem>();
        colourGate = new GameObject("colour gate");
        // Tagged effect, which Program.Screen lists as a colour gate; the finish line below is
        // tagged levelup for the same listing.
        Box<BoxCollider>("colour changer", "effect", colourGate, new Vector3(0.824f, 0.406f, 0), new Vector3(2, 2, 0.2f), true);
        levelEnd = new GameObject("level end");
        Child("LevelUpConfetti", levelEnd).AddComponent<ParticleSystem>();
        Box<BoxCollider>("finish line", "levelup", levelEnd, new Vector3(1.25f, 0.421f, 0), new Vector3(2, 2, 0.2f), true);

        // Build is stored here, not run, so each load of scene 0 runs it again and makes a new
        // camera, ball, managers and windows, while the prototypes above are made once per Setup.
        EngineHost.RegisterScene(0, Build);
        EngineHost.LoadScene(0);
        EngineHost.Step();
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Makes a new child object holding one component T and returns the component, not the object.
    /// </summary>
    static T Ui<T>(string name, GameObject parent) where T : Component, new() => Child(name, parent).AddComponent<T>();

    /// <summary>
    /// Particle systems made this way sit at the root, not under the ball or manager that uses
    /// them.
    /// </summary>
    static ParticleSystem Particles(string name) => Ui<ParticleSystem>(name, null);

    /// <summary>
    /// Every box gets a MeshRenderer with the shared blank material, so Program.Colour finds a
    /// renderer on it; trigger defaults to false, which gives a solid box.
    /// </summary>
    static GameObject Box<T>(string name, string tag, GameObject parent, Vector3 localPosition, Vector3 size, bool trigger = false) where T : Collider, new()
    {
        var go = Child(name, parent);
        go.tag = tag;
        go.transform.localPosition = localPosition;
        var box = go.AddComponent<T>();
        (box.size, box.isTrigger) = (size, trigger);
        go.AddComponent<MeshRenderer>().sharedMaterial = blank;
        return go;
    }

    static void Build()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // If the ball is still at its start when CameraFollower's Start runs, the kept offset is
        // (0, 0.3, -3) minus (0, -0.871, 0), that is (0, 1.171, -3).
        camera.transform.position = new Vector3(0, 0.3f, -3);
        camera.AddComponent<Camera>();
        camera.AddComponent<DynamicFog>();
        var follower = camera.AddComponent<CameraFollower>();
        var tunnel = Ui<MeshRenderer>("tunnel", null);

        Ball = Box<BoxCollider>("Ball", "Player", null, new Vector3(0, -Radius, 0), Vector3.one * 0.3f);
        Ball.GetComponent<MeshRenderer>().sharedMaterial = ballMaterial;
        Ball.AddComponent<Rigidbody>();
        var ball = Ball.AddComponent<BallController>();
        follower.target = Ball.transform;
        ball.t = tunnel.transform;
        ball.scaleUpHurrdleEndValue = Vector3.one * 1.2f;
        ball.trailLeft = Ui<TrailRenderer>("left trail", Ball);
        ball.trailright = Ui<TrailRenderer>("right trail", Ball);
        (ball.confetti, ball.ballBlast, ball.trailParticle) = (Particles("confetti"), Particles("ball blast"), Particles("trail particles"));
        (ball.p1, ball.p2) = (Particles("ripples 1"), Particles("ripples 2"));

        var ads = new GameObject("ad manager");
        ads.AddComponent<UnityMonetization>();
        ads.AddComponent<AdManager>().interstitialAdUnitId = "interstitial";
        var adPanel = new GameObject("custom ad");
        // Hidden at start; Program takes adplay and adclose only while it is active.
        adPanel.SetActive(false);
        adPanel.AddComponent<customAd>().ad = adPanel;
        Ui<Image>("ad image", adPanel);

        var gm = ball.gm = new GameObject("game manager").AddComponent<GameManager>();
        gm.GameColorList.AddRange(Colours);
        gm.indexGameColorList = new Vector3(0, 1, 2);
        (gm.ballMaterial, gm.leftTrail, gm.RightTrail, gm.trailParticle) = (ballMaterial, ball.trailLeft, ball.trailright, ball.trailParticle);
        (gm.tunnel, gm.confetti, gm.showAds, gm.adManager, gm.adCustom) = (tunnel, Particles("level confetti"), true, ads, adPanel);
        gm.themes.AddRange(themes);
        gm.adPairs.AddRange(adPairs);

        new GameObject("level manager").AddComponent<LeveleManager>();

        var ui = ball.ui = new GameObject("ui").AddComponent<UiManager>();
        ball.gems = Ui<Text>("gems", ui.gameObject);
        var main = ui.mainWindow = Child("main window", ui.gameObject);
        (ui.currentLevel, ui.nextLevel, ui.bestScore, ui.mainWinowScore) = (Ui<Text>("level", main), Ui<Text>("next level", main), Ui<Text>("best", main), Ui<Text>("score", main));
        ui.handSlider = Ui<Slider>("hand", main);
        // Lets the hand slider go down to -1.
        ui.handSlider.minValue = -1;
        ui.imgSound = Ui<Image>("sound", main);
        (ui.soundOn, ui.soundOff) = (new Sprite { name = "sound on" }, new Sprite { name = "sound off" });
        ui.imgSound.sprite = ui.soundOn;
        var hud = ui.gameHudWindow = Child("hud", ui.gameObject);
        (ui.score, ui.levelBar) = (Ui<Text>("score", hud), Ui<Slider>("level bar", hud));
        var lose = ui.losewindow = Child("lose window", ui.gameObject);
        (ui.endHighScore, ui.endScore) = (Ui<Text>("high score", lose), Ui<Text>("score", lose));
        var complete = ui.levelCompletionWindow = Child("level completion window", ui.gameObject);
        ui.levelCompletionText = Ui<Text>("level", complete);
        // Only the main window starts shown, so start, sound and rate are the first buttons
        // Program accepts.
        foreach (var window in new[] { hud, lose, complete }) window.SetActive(false);

        var pool = ui.pl = new GameObject("pool manager").AddComponent<PoolManager>();
        (pool.hurrdlePrefab, pool.colorChangerGate, pool.levelEndPrefab, pool.gem) = (gate, colourGate, levelEnd, gem);
        (pool.gemContainer, pool.gm, pool.radius) = (new GameObject("gems").transform, gm, Radius);

        var pooler = new GameObject("object pooler").AddComponent<ObjectPooler>();
        // One pool of three gem copies under the tag gem.
        pooler.pools = new List<ObjectPooler.Pool> { new ObjectPooler.Pool { tag = "gem", prefab = gem, size = 3 } };

        // AudioManager's Awake turns each Sound here into an AudioSource, so this array has to be
        // set before that Awake runs.
        new GameObject("audio manager").AddComponent<AudioManager>().sounds =
            clips.Select(c => new Sound { name = c.name, clip = c, volume = 1, pitch = 1 }).ToArray();
    }
}
