// The start: does the engine's part for the stand-in in stubs/. It loads SampleScene, runs frames of
// 0.02 s, turns typed commands into key presses and button clicks, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
    public const float Step = 0.02f;
    const string Usage = "commands: right S, left S, jump, fire, esc, wait S, click HANDLER [N], look";

    static Game() => SampleScene.Register();

    /// <summary>Loads SampleScene and runs the frames that start it: the main menu shows, time frozen.</summary>
    public Game()
    {
        Application.quitRequested = false;
        Input.SetAxis("Horizontal", 0);
        SceneManager.LoadScene("SampleScene");
        Wait(2 * Step);
    }

    public static void Main()
    {
        var game = new Game();
        Console.WriteLine(game.Screen());
        for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
        {
            var answer = game.Do(line);
            if (answer != null) Console.WriteLine(answer);
            Console.WriteLine(game.Screen());
        }
    }

    public void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Step(Step);
    }

    /// <summary>Runs one typed command; returns a line to print, or null.</summary>
    public string Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return null;
                case "right":
                case "left":
                    Input.SetAxis("Horizontal", words[0] == "right" ? 1 : -1);
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    Input.SetAxis("Horizontal", 0);
                    return null;
                case "jump":
                    return Press("Jump");
                case "fire":
                    return Press("Fire1");
                case "esc":
                    return Press("Cancel");
                case "wait":
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return null;
                case "click":
                    return Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                case "look":
                    return string.Join("\n", Engine.Objects.Where(g => g.activeInHierarchy).Select(g => $"{g.name} {g.transform.position}"));
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
        }
        return Usage;
    }

    string Press(string button)
    {
        Input.Press(button);
        Wait(Step);
        return null;
    }

    /// <summary>Presses the shown button whose handler is the named public method of a panel's behaviour.</summary>
    public string Click(string handler, int argument = 0)
    {
        var (behaviour, method) = Panels().SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Select(b => (b, b.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance)))
            .FirstOrDefault(p => p.Item2 != null && p.Item2.DeclaringType.Assembly == typeof(MainMenu).Assembly && !p.Item2.IsSpecialName);
        if (method == null) return $"no shown button calls {handler}";
        try
        {
            method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { argument });
        }
        catch (TargetInvocationException e)
        {
            return $"{handler}: {e.InnerException.Message}";
        }
        Wait(2 * Step);
        return null;
    }

    static IEnumerable<GameObject> Panels() => Engine.Objects.Where(g => g.activeInHierarchy &&
        g.GetComponent<MonoBehaviour>() is MainMenu or InstructionMenu or AboutMenu or PauseMenu or DeathMenu or QuestMenu);

    /// <summary>The shown panels with their texts, the bars, the player, background and camera, and the
    /// sounds played since the last call.</summary>
    public string Screen()
    {
        var panels = Panels().Select(p => "[" + p.name + string.Concat(Enumerable.Range(0, p.transform.childCount)
            .Select(i => p.transform.GetChild(i).GetComponent<Text>()).Where(t => t != null && t.text != "")
            .Select(t => $" | {t.gameObject.name}: {t.text.Replace('\n', ' ')}")) + "]");
        var lives = Object.FindObjectOfType<LivesBar>().transform;
        var icons = Enumerable.Range(0, lives.childCount).Count(i => lives.GetChild(i).gameObject.activeSelf);
        var player = Object.FindObjectOfType<Character>();
        var sprite = player?.GetComponentInChildren<SpriteRenderer>();
        var state = player == null ? "gone" : $"{player.transform.position} {(sprite.flipX ? "left" : "right")} " +
            $"{(CharState)player.GetComponent<Animator>().GetInteger("State")}{(sprite.color.Equals(Color.gray) ? " grey" : "")}";
        var screen = $"{string.Join(" ", panels.DefaultIfEmpty("[no panel]"))}\ntime {Time.timeScale} | " +
            $"score {Object.FindObjectOfType<ScoreBar>().Number.text} | lives {icons} | player {state} | " +
            $"bg {Object.FindObjectOfType<BG>().gameObject.name} | camera {Object.FindObjectOfType<CameraController>().transform.position}";
        if (AudioSource.played.Count > 0) screen += "\nsounds: " + string.Join(", ", AudioSource.played);
        AudioSource.played.Clear();
        return screen;
    }
}
