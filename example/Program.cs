// The start: a console host that plays scene 0 (Scene0.cs) through the Unity stand-in from typed commands.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed once at start and again for any command that no case takes, including a button whose
    /// window is not shown.
    /// </summary>
    public const string Commands = "start, left N, right N, wait N, drag DX N, restart, sound, rate, adclose, adplay, quit";

    static void Main()
    {
        Scene0.Setup();
        Console.WriteLine("Commands: " + Commands);
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) Console.Write(Screen());
    }

    /// <summary>Presses a button of a shown window, or holds the axis or a moving touch for N frames; false on quit.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces are dropped, so "left   3" gives two words; an empty line gives no words,
        // FirstOrDefault yields null and the default case prints the help.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var ui = UiManager.instance;
        var ad = GameManager.instance.adCustom;
        // Word i as a number, or 1 when it is missing or does not parse: "left" holds one frame,
        // "left x" also one, and "drag 0.5" moves 0.5 for one frame.
        float Number(int i) => words.Length > i && float.TryParse(words[i], out var n) ? n : 1;
        switch (words.FirstOrDefault())
        {
            case "quit": return false;
            // Each button case has a when guard, so a button of a hidden window falls through to
            // the default message instead of being pressed.
            case "start" when ui.mainWindow.activeSelf: ui.startBtnHandler(); break;
            case "sound" when ui.mainWindow.activeSelf: ui.SoundToggle(); break;
            case "rate" when ui.mainWindow.activeSelf: ui.rateBtn(); break;
            // Restart also runs two frames with no axis or touch held, while the other buttons run
            // none.
            case "restart" when ui.losewindow.activeSelf || ui.levelCompletionWindow.activeSelf: ui.RestartPressed(); EngineHost.Step(2); break;
            case "adclose" when ad.activeSelf: ad.GetComponent<customAd>().closbtnController(); break;
            case "adplay" when ad.activeSelf: ad.GetComponent<customAd>().playBtnHandler(); break;
            case "left": Hold(-1, null, Number(1)); break;
            case "right": Hold(1, null, Number(1)); break;
            case "wait": Hold(0, null, Number(1)); break;
            // Drag keeps the axis at zero and holds a touch of (DX, 0); "drag -0.4 6" holds (-0.4,
            // 0) for six frames.
            case "drag": Hold(0, new Vector2(Number(1), 0), Number(2)); break;
            default: Console.WriteLine("No such command or button here. Commands: " + Commands); break;
        }
        return true;
    }

    static void Hold(float axis, Vector2? touch, float frames)
    {
        (EngineHost.Axis, EngineHost.Touch) = (axis, touch);
        // The frame count is truncated, so "wait 2.9" runs 2 frames.
        EngineHost.Step((int)frames);
        (EngineHost.Axis, EngineHost.Touch) = (0, null);
    }

    /// <summary>
    /// An exact match in Scene0.Colours gives the name at the same index; any other colour prints
    /// through Color.ToString.
    /// </summary>
    static string Name(Color c) => Array.IndexOf(Scene0.Colours, c) is int i && i >= 0 ? Scene0.ColourNames[i] : c.ToString();

    /// <summary>
    /// Reads the emission colour of the first MeshRenderer on the object or its children; this is
    /// how the ball, gate sections and colour gates get a colour name.
    /// </summary>
    static string Colour(GameObject g) => Name(g.GetComponentInChildren<MeshRenderer>().sharedMaterial.GetColor("_EmissionColor"));

    /// <summary>The shown windows, the ball, and the sections, gems and gates up to 10 units ahead.</summary>
    public static string Screen()
    {
        var ui = UiManager.instance;
        var s = new StringBuilder("\n");
        if (ui.mainWindow.activeSelf)
            s.AppendLine($"[menu] level {ui.currentLevel.text} -> {ui.nextLevel.text}  {ui.bestScore.text}  score {ui.mainWinowScore.text}  hand {ui.handSlider.value:F2}  {ui.imgSound.sprite.name}  (start, sound, rate)");
        if (ui.gameHudWindow.activeSelf) s.AppendLine($"[hud] score {ui.score.text}  level bar {ui.levelBar.value}/{ui.levelBar.maxValue}");
        if (ui.losewindow.activeSelf) s.AppendLine($"[lose] {ui.endHighScore.text}  {ui.endScore.text}  (restart)");
        if (ui.levelCompletionWindow.activeSelf) s.AppendLine($"[level {ui.levelCompletionText.text} complete]  (restart)");
        var ad = GameManager.instance.adCustom;
        if (ad.activeSelf) s.AppendLine($"[ad] {ad.GetComponentInChildren<Image>().sprite.name}  (adplay, adclose)");
        var ball = Scene0.Ball.transform.position;
        s.AppendLine($"gems {Scene0.Ball.GetComponent<BallController>().gems.text}  ball " + (Scene0.Ball.activeSelf ? $"{ball} {Colour(Scene0.Ball)}" : "blasted"));
        // Only objects from one unit behind the ball to ten ahead are listed, nearest first; a
        // blasted ball still uses its last position.
        foreach (var g in EngineHost.Objects.Where(g => g.transform.position.z > ball.z - 1 && g.transform.position.z < ball.z + 10).OrderBy(g => g.transform.position.z))
        {
            // A gate prints each child section with its position and colour, and marks a section
            // tagged perfectpass as open.
            if (g.GetComponent<hurrdle>() != null)
                s.AppendLine($"  gate z={g.transform.position.z:F1}: " + string.Join(" | ", g.transform.Cast<Transform>().Select(t =>
                    $"{t.gameObject.name} {t.position} {Colour(t.gameObject)}{(t.tag == "perfectpass" ? " (open)" : "")}")));
            else if (g.tag == "gem" && g.GetComponent<MeshRenderer>().enabled) s.AppendLine($"  gem {g.transform.position}");
            else if (g.tag == "effect") s.AppendLine($"  colour gate z={g.transform.position.z:F1}: {Colour(g)}");
            else if (g.tag == "levelup") s.AppendLine($"  level end z={g.transform.position.z:F1}");
        }
        return s.ToString();
    }
}
