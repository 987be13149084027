/*
 * Plays scene 0 through Program.Run commands, as a console would, and checks the objects, the host
 * log and PlayerPrefs after each step. Every test opens with Fresh, which clears the prefs file
 * and writes the given values, seeds Random with 3, zeroes the GameManager and UiManager statics
 * and sets the scene up again. The assembly attribute turns off parallel runs, because all tests
 * share the static engine, the log and one prefs file. The helpers find the next gate ahead of the
 * ball by z, tap left or right until the ball's x meets a target, and repeat wait 1 until a
 * condition holds, up to a cap.
 */
using System.Linq;
using DynamicFogAndMist;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scene 0 as the console host does: typed commands, frame after frame.</summary>
public class GameTests
{
    /// <summary>
    /// These are read anew on each use, so they follow the objects of whichever scene the latest
    /// Fresh or restart built.
    /// </summary>
    static Transform Ball => Scene0.Ball.transform;
    static BallController Controller => Scene0.Ball.GetComponent<BallController>();
    static UiManager Ui => UiManager.instance;

    /// <summary>
    /// The prefs are cleared before the given pairs are written, so a test starts from exactly
    /// those saved values. Seeding Random with 3 makes whatever the scene draws from Random repeat
    /// on every run. The statics are zeroed because they outlive a scene.
    /// </summary>
    static void Fresh(params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Random.InitState(3);
        (GameManager.score, GameManager.adCount, GameManager.isLevelUp, UiManager.restarted) = (0, 0, false, false);
        Scene0.Setup();
    }

    static void Run(string command) => Program.Run(command);

    /// <summary>
    /// Runs wait 1 at most 2000 times and stops as soon as done holds. The final assert fails the
    /// test if done never held, rather than letting it loop forever.
    /// </summary>
    static void WaitFor(System.Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++) Run("wait 1");
        Assert.True(done());
    }

    static float Z(GameObject g) => g.transform.position.z;
    /// <summary>
    /// Reading sharedMaterial also sees a renderer's own copy, since the stub's material getter
    /// stores that copy in sharedMaterial.
    /// </summary>
    static Color Colour(GameObject g) => g.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetColor("_EmissionColor");
    /// <summary>
    /// Gives the nearest object with a hurrdle component whose z is beyond the ball's, or null once
    /// every gate is behind it. The level-completion test relies on that null to stop.
    /// </summary>
    static GameObject NextGate() => EngineHost.Objects.Where(g => g.GetComponent<hurrdle>() != null && Z(g) > Ball.position.z).OrderBy(Z).FirstOrDefault();

    /// <summary>
    /// Taps one step at a time toward x until the ball is within 0.04 of it, giving up after 100
    /// taps. A missed target is left for the caller's later asserts to catch.
    /// </summary>
    static void SteerTo(float x)
    {
        for (int i = 0; i < 100 && System.Math.Abs(Ball.position.x - x) > 0.04f; i++) Run(Ball.position.x > x ? "left 1" : "right 1");
    }

    /// <summary>Steers in front of the next gate's open section, or of a solid one.</summary>
    static Transform SteerIntoNextGate(bool open = true)
    {
        // A gate's children are its sections, and the open one is tagged perfectpass, so open:
        // false picks the first solid section in child order. First throws if no section matches.
        var section = NextGate().transform.Cast<Transform>().First(s => (s.tag == "perfectpass") == open);
        SteerTo(section.position.x);
        return section;
    }

    static void PassNextGate()
    {
        // The gate is taken before steering because, once passed, NextGate would return the one
        // after it. Waiting until the ball is one unit past the gate's z leaves the ball clear of
        // it.
        var gate = NextGate();
        SteerIntoNextGate();
        WaitFor(() => Ball.position.z > Z(gate) + 1);
    }

    static void Lose()
    {
        // Leaves the game at the lose window, ready for a restart command.
        Run("start");
        SteerIntoNextGate(open: false);
        WaitFor(() => Ui.losewindow.activeSelf);
    }

    [Fact]
    public void SceneStartShowsTheMenuFromTheSavedLevel()
    {
        // Saved level 3 gives current 3 and next 4, and saved best 7 gives BEST: 7.
        Fresh(("GateRusherLevel", 3), ("GateRusherbestScore", 7));
        Assert.True(Ui.mainWindow.activeSelf);
        Assert.False(Ui.gameHudWindow.activeSelf);
        Assert.Equal(("3", "4", "BEST: 7", "0"), (Ui.currentLevel.text, Ui.nextLevel.text, Ui.bestScore.text, Ui.mainWinowScore.text));
        // Single throws unless exactly one theme's tunnelMaterial is the tunnel's own, so this
        // also checks that the tunnel took a theme's material as is.
        var theme = GameManager.instance.themes.Single(t => t.tunnelMaterial == GameManager.instance.tunnel.sharedMaterial);
        Assert.Equal((theme.color, theme.color2), (DynamicFog.instance.color, DynamicFog.instance.color2));
        Assert.Contains(GameManager.color, Scene0.Colours);
        Assert.Equal(GameManager.color, Colour(Scene0.Ball));
        // After 90 frames the hand slider is expected to have gone below zero.
        Run("wait 90");
        Assert.True(Ui.handSlider.value < 0);
    }

    [Theory]
    [InlineData(1, 10)]
    [InlineData(4, 20)]
    public void StartBuildsTheLevelsTrack(int level, int hurdles)
    {
        // Level 1 is expected to give 10 gates and level 4 to give 20.
        Fresh(("GateRusherLevel", level));
        var colour = Colour(Scene0.Ball);
        Run("start");
        Run("wait 1");
        Assert.True(Ui.gameHudWindow.activeSelf);
        Assert.False(Ui.mainWindow.activeSelf);
        Assert.Contains($"Facebook event: level start 1 fb_level={level}", EngineHost.Log);
        var objects = EngineHost.Objects;
        var gates = objects.Where(g => g.GetComponent<hurrdle>() != null).OrderBy(Z).ToList();
        var changers = objects.Where(g => g.tag == "effect").OrderBy(Z).ToList();
        Assert.Equal(hurdles, gates.Count);
        // Gates and colour changers together must fill every slot 6 units apart from z 12, with no
        // gaps and no shared slots. For example, 12 objects give Range(2, 12), that is 2 to 13,
        // times 6: 12, 18, up to 78.
        Assert.Equal(Enumerable.Range(2, gates.Count + changers.Count).Select(i => 6f * i), gates.Concat(changers).Select(Z).OrderBy(z => z));
        // Two gems per gate, and the levelup object 11 units past the last gate.
        Assert.Equal(2 * hurdles, objects.Count(g => g.tag == "gem"));
        Assert.Equal(Z(gates.Last()) + 11, Z(objects.Single(g => g.tag == "levelup")));
        // The changers, in z order, carry exactly the queued level colours.
        Assert.Equal(changers.Select(Colour), GameManager.instance.levelsColorList);
        foreach (var gate in gates)
        {
            // A gate's open section should match the last changer before it, or the ball's
            // starting colour when no changer comes first. The value carries on from one gate to
            // the next.
            colour = changers.Where(c => Z(c) < Z(gate)).Select(Colour).DefaultIfEmpty(colour).Last();
            var sections = gate.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
            // The sections show exactly three different colours.
            Assert.Equal(3, sections.Select(Colour).Distinct().Count());
            var open = sections.Single(s => s.tag == "perfectpass");
            Assert.Equal(colour, Colour(open));
            // Only the open section has a MeshCollider, and both its colliders are triggers. Every
            // solid section has no MeshCollider and a box collider that is not a trigger.
            Assert.True(open.GetComponent<MeshCollider>().isTrigger && open.GetComponentInChildren<BoxCollider>().isTrigger);
            Assert.All(sections.Where(s => s != open), s => Assert.False(s.GetComponent<MeshCollider>() != null || s.GetComponentInChildren<BoxCollider>().isTrigger));
        }
    }

    [Fact]
    public void SteeringTurnsTheBallAroundTheTunnelWithinTheLowerArc()
    {
        Fresh();
        // Before start, a tap leaves the ball at the bottom of the tunnel, straight below its
        // axis.
        Run("left 1");
        Assert.Equal(new Vector3(0, -Scene0.Radius, 0), Ball.position);
        Run("start");
        Run("left 10");
        // Ten frames of left put the ball 20 degrees round from the bottom, so 2 degrees a frame:
        // x = -Radius * sin 20 degrees.
        Assert.Equal(-Scene0.Radius * Mathf.Sin(20 * Mathf.Deg2Rad), Ball.position.x, 3);
        Run("drag 50 1");
        // The drag turns the ball 25 degrees the other way, from -20 to +5 degrees.
        Assert.Equal(Scene0.Radius * Mathf.Sin(5 * Mathf.Deg2Rad), Ball.position.x, 3);
        Run("right 60");
        // Sixty frames of right would go far beyond the lower arc, so x is expected to stop at
        // this fixed limit.
        Assert.Equal(0.6786405f, Ball.position.x);
        // The 71 counts the frames of left 10, drag 50 1 and right 60 after start, each frame
        // lasting 1/60 second at a forward speed of 2 units a second.
        Assert.Equal(2f * 71 / 60, Ball.position.z, 3);
        Assert.InRange(Ball.position.y, -0.871f, -0.4543346f);
    }

    [Theory]
    [InlineData(2f, 2.25f)]
    [InlineData(12.25f, 12.25f)]
    public void PassingTheOpenSectionScoresSpeedsUpToTheCapAndPulsesIt(float speed, float expected)
    {
        Fresh();
        Run("start");
        // The speed is set directly on the controller: 2 should rise by a quarter to 2.25, while
        // 12.25 should stay where it is, at the cap.
        Controller.ballforwardSpeed = speed;
        var section = SteerIntoNextGate();
        WaitFor(() => GameManager.score > 0);
        // A pass through the open section scores 2.
        Assert.Equal((2, expected), (GameManager.score, Controller.ballforwardSpeed));
        // Right after the pass the section is scaled up; 30 frames later it is back to one, which
        // is the pulse.
        Assert.True(section.localScale.x > 1);
        Assert.Contains("Sound: PerfectPass", EngineHost.Log);
        Run("wait 30");
        Assert.Equal(("2", 1f), (Ui.score.text, Ui.levelBar.value));
        Assert.Equal(Vector3.one, section.localScale);
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(9, 9)]
    public void HittingAGateEndsTheRoundAndSavesOnlyABeatenBest(int best, int expectedBest)
    {
        // A best of 0 is beaten by the 2 points scored and becomes 2; a best of 9 is not beaten
        // and stays.
        Fresh(("GateRusherbestScore", best));
        Run("start");
        // One gate is passed first, so the round ends with a score of 2.
        PassNextGate();
        var gate = NextGate();
        var follower = Camera.main.GetComponent<CameraFollower>();
        SteerIntoNextGate(open: false);
        WaitFor(() => Ui.losewindow.activeSelf);
        // The hit hides the ball and the gate and disables the camera follower. The saved score is
        // reset to 0 while the end screen still shows 2.
        Assert.False(Scene0.Ball.activeSelf || gate.activeSelf || follower.enabled);
        Assert.True(Controller.ballBlast.isPlaying);
        Assert.Equal(($"High Score: {expectedBest}", "Score: 2"), (Ui.endHighScore.text, Ui.endScore.text));
        Assert.Equal((expectedBest, 0), (PlayerPrefs.GetInt("GateRusherbestScore"), GameManager.score));
        Assert.Contains("Facebook event: game end 1 fb_level=1", EngineHost.Log);
        // After 30 frames the follower runs again, and the camera sits 3 units behind the ball and
        // 0.3 + Radius above it.
        Run("wait 30");
        Assert.True(follower.enabled);
        Assert.Equal(Ball.position + new Vector3(0, 0.3f + Scene0.Radius, -3), Camera.main.transform.position);
    }

    [Fact]
    public void CollectingAGemCountsItAndRemovesItAfterItsParticles()
    {
        // Four gems are saved at the start, so one pickup should make 5.
        Fresh(("Gems", 4));
        Run("start");
        PassNextGate();
        // Picks, among the gems short of the next gate, the one nearest the ball sideways.
        var gem = EngineHost.Objects.Where(g => g.tag == "gem" && Z(g) < Z(NextGate()))
            .OrderBy(g => System.Math.Abs(g.transform.position.x - Ball.position.x)).First();
        SteerTo(gem.transform.position.x);
        WaitFor(() => Controller.gems.text == "5");
        Assert.Equal(5, PlayerPrefs.GetInt("Gems"));
        // A picked gem is hidden and plays its particles. It is expected to be destroyed between
        // 80 and 92 frames later, and gem == null sees that through the stub's null for destroyed
        // objects.
        Assert.False(gem.GetComponent<MeshRenderer>().enabled);
        Assert.True(gem.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Run("wait 80");
        Assert.False(gem == null);
        Run("wait 12");
        Assert.True(gem == null);
    }

    [Fact]
    public void TheColourGateGivesTheBallTheNextQueuedColour()
    {
        Fresh();
        Run("start");
        // The first queued colour is set to a known entry before the copy is taken. Gates are then
        // passed until the ball is one unit past the first changer.
        GameManager.instance.levelsColorList[0] = GameManager.instance.colorsList[2];
        var queued = GameManager.instance.levelsColorList.ToList();
        var changer = EngineHost.Objects.Where(g => g.tag == "effect").OrderBy(Z).First();
        while (Ball.position.z < Z(changer) + 1) PassNextGate();
        // The first queued colour is expected on the ball and as the second colour key of p1, p2
        // and trailParticle, and it leaves the queue.
        Assert.Equal(queued[0], Colour(Scene0.Ball));
        Assert.All(new[] { Controller.p1, Controller.p2, Controller.trailParticle }, p => Assert.Equal(queued[0], p.colorOverLifetime.color.colorKeys[1].color));
        Assert.Equal(queued.Skip(1), GameManager.instance.levelsColorList);
        Assert.Contains("Sound: ColorChange", EngineHost.Log);
    }

    [Fact]
    public void FinishingTheLevelSavesTheNextOneAndItsRestartShowsTheUnityAd()
    {
        Fresh();
        // Every gate is passed until NextGate returns null, then the test waits for the completion
        // window.
        Run("start");
        while (NextGate() != null) PassNextGate();
        WaitFor(() => Ui.levelCompletionWindow.activeSelf);
        Assert.True(Controller.confetti.isPlaying && GameManager.instance.confetti.isPlaying);
        Assert.Null(GameObject.Find("LevelUpConfetti"));
        // Finishing level 1 shows 1 in the completion text, makes the current and saved level 2,
        // and leaves hurrdleScore at 20.
        Assert.Equal(("1", 2, 2, 20), (Ui.levelCompletionText.text, LeveleManager.currentLevel, PlayerPrefs.GetInt("GateRusherLevel"), GameManager.hurrdleScore));
        Assert.Contains("GameAnalytics progression: Complete game score 20", EngineHost.Log);
        // A restart after a completion is expected to show a Unity ad, and the menu then shows
        // levels 2 and 3.
        Run("restart");
        Assert.Contains(EngineHost.Log, l => l.StartsWith("Unity ad shown"));
        Assert.Equal(("2", "3"), (Ui.currentLevel.text, Ui.nextLevel.text));
    }

    [Fact]
    public void RestartsReloadTheSceneAndCycleTheAds()
    {
        Fresh();
        // Six losses, each followed by a restart, expect the ads in this order: the custom panel
        // twice, AdMob twice, a Unity ad, then the custom panel again. The custom panel is
        // recognised by adCustom being active and by no log line starting with custom.
        foreach (var ad in new[] { "custom", "custom", "AdMob interstitial shown", "AdMob interstitial shown", "Unity ad shown", "custom" })
        {
            Lose();
            // The log is cleared so that the count below sees only what the restart logged.
            EngineHost.Log.Clear();
            Run("restart");
            Assert.True(Ui.mainWindow.activeSelf && Scene0.Ball.activeSelf);
            Assert.Equal("0", Ui.mainWinowScore.text);
            Assert.Equal(ad == "custom", GameManager.instance.adCustom.activeSelf);
            Assert.Equal(ad == "custom" ? 0 : 1, EngineHost.Log.Count(l => l.StartsWith(ad)));
        }
        // After the six rounds, adCount is expected to be 1.
        Assert.Equal(1, GameManager.adCount);
    }

    [Fact]
    public void SoundToggleMutesAndUnmutesEverySoundAndTheSettingHolds()
    {
        Fresh();
        // The first toggle saves 0 under Sound and shows the sound off sprite.
        Run("sound");
        Assert.Equal((0, "sound off"), (PlayerPrefs.GetInt("Sound"), Ui.imgSound.sprite.name));
        Lose();
        // While muted, the hit gives no Sound: line, because the stub's AudioSource.Play logs only
        // unmuted sources.
        Assert.DoesNotContain("Sound: Hit", EngineHost.Log);
        Run("restart");
        // The mute is expected to survive the scene reload. The second toggle unmutes every source
        // and saves 1.
        Assert.All(AudioManager.instance.sounds, s => Assert.True(s.source.mute));
        Run("sound");
        Assert.All(AudioManager.instance.sounds, s => Assert.False(s.source.mute));
        Assert.Equal((1, "sound on"), (PlayerPrefs.GetInt("Sound"), Ui.imgSound.sprite.name));
    }

    [Fact]
    public void CustomAdPlayOpensTheShownPairsLinkAndCloseHidesIt()
    {
        Fresh();
        Lose();
        Run("restart");
        var panel = GameManager.instance.adCustom;
        // The sprite shown in the panel tells which pair's link adplay must open. Single also
        // requires exactly one pair with that image.
        var shown = panel.GetComponentInChildren<Image>().sprite;
        Run("adplay");
        Assert.Contains("Open URL: " + GameManager.instance.adPairs.Single(p => p.adImage == shown).adPath, EngineHost.Log);
        Run("adclose");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void RateOpensTheStoreLink()
    {
        Fresh();
        Run("rate");
        Assert.Contains("Open URL: http://rate.example/app", EngineHost.Log);
    }

    [Fact]
    public void PoolReusesItsObjectsRoundRobinAndRefusesAnUnknownTag()
    {
        Fresh();
        // Four spawns from a pool of three gems: the fourth reuses the first, which is active
        // again and moved to z 3.
        var spawned = Enumerable.Range(0, 4).Select(i => ObjectPooler.Instance.SpawnFromPool("gem", new Vector3(0, 0, i), Quaternion.identity)).ToList();
        Assert.Equal(3, spawned.Distinct().Count());
        Assert.Same(spawned[0], spawned[3]);
        Assert.True(spawned[3].activeSelf);
        Assert.Equal(3f, spawned[3].transform.position.z);
        // An unknown tag gives null and a warning.
        Assert.Null(ObjectPooler.Instance.SpawnFromPool("coin", Vector3.zero, Quaternion.identity));
        Assert.Contains("Warning: Pool with tag coin doesn't exist", EngineHost.Log);
    }

    [Fact]
    public void GemsSwingHalfATurnAndBack()
    {
        Fresh();
        Run("start");
        var gem = EngineHost.Objects.First(g => g.tag == "gem").transform;
        // After 121 frames, a y component of magnitude 1 means a half turn about the y axis. After
        // 120 more frames, w near 1 means the identity again.
        Run("wait 121");
        Assert.Equal(1f, System.Math.Abs(gem.rotation.y), 2);
        Run("wait 120");
        Assert.Equal(1f, gem.rotation.w, 2);
    }

    [Fact]
    public void RotateAroundPushesTheBodyAlongZ()
    {
        Fresh();
        var body = new GameObject("body");
        body.transform.position = new Vector3(1, 2, 0);
        body.AddComponent<Rigidbody>();
        body.AddComponent<rotateAround>();
        // After 60 frames (one second), x and y are expected at 0 and z at 10.
        Run("wait 60");
        Assert.Equal((0f, 0f), (body.transform.position.x, body.transform.position.y));
        Assert.Equal(10f, body.transform.position.z, 3);
    }

    [Fact]
    public void TesterAimsItsPivotAtThePointer()
    {
        Fresh();
        var orb = new GameObject("orb").transform;
        orb.position = new Vector3(1, 1, 5);
        var aim = new GameObject("aim").AddComponent<tester>();
        aim.orb = orb;
        // The stub's projection uses 100 pixels a unit, so 100 pixels to the right of the orb's
        // screen point is one unit to its right in x.
        EngineHost.Mouse = Camera.main.WorldToScreenPoint(orb.position) + new Vector3(100, 0, 0);
        Run("wait 1");
        // The tester's object is expected to become the orb's child and to turn the orb so that
        // its up axis points along +x, toward the pointer.
        Assert.Same(orb, aim.transform.parent);
        Assert.Equal(1f, (orb.rotation * Vector3.up).x, 3);
    }
}
