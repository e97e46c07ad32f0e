// The start: does the engine's part and no more. It loads scene 0, runs the frame loop and turns
// typed commands, one a line, into touches of the screen and clicks of the buttons.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static UI Ui
    {
        get { return GameObject.FindWithTag("UI").GetComponent<UI>(); }
    }

    public static void Main()
    {
        Launch();
        Console.WriteLine("commands: start, hold SECONDS, tap, restart, revive, sound, comment, share, quit");
        Show();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Run(line))
                Show();
        }
    }

    public static void Launch()
    {
        Engine.scenes[0] = Scene0.Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
        Settle();
    }

    // Says so and changes nothing when the command is unknown or its number is missing.
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        switch (words.FirstOrDefault())
        {
            case "start": Ui.StartBtn(); break;
            case "tap": Hold(1); break;
            case "restart": Ui.Restart(); break;
            case "revive": GameManager.ReLife(); break;
            case "sound": Ui.Sound(); break;
            case "comment": Ui.Comment(); break;
            case "share": Ui.ShareGame(); break;
            case "hold":
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Console.WriteLine("hold needs a number of seconds");
                    return false;
                }
                Hold((int)Math.Round(seconds * Application.targetFrameRate));
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                return false;
        }
        Settle();
        return true;
    }

    // Presses the screen for that many frames, then releases it in one more.
    static void Hold(int frames)
    {
        Engine.mouseButton = true;
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        Engine.mouseButton = false;
        Engine.Frame();
    }

    // Runs on until the player may touch again or the game is over, then long enough for the
    // turn and the next platform's growth to end.
    static void Settle()
    {
        for (int i = 0; i < 60 * 60 && !GameManager.canClick && !Ui.reStartBtn.activeSelf; i++)
            Engine.Frame();
        for (int i = 0; i < 40; i++)
            Engine.Frame();
    }

    // The platform that the player is to reach next.
    public static Transform NextPlatform()
    {
        Base next = UnityEngine.Object.FindObjectsOfType<Base>().FirstOrDefault(b => !b.enabled && b.gameObject.name == "Cube");
        return next == null ? null : next.transform;
    }

    // The distance along the ground from the player to that platform.
    public static float Gap(Transform platform)
    {
        Vector3 d = platform.position - Ui.player.transform.position;
        return (float)Math.Sqrt(d.x * d.x + d.z * d.z);
    }

    static void Show()
    {
        UI ui = Ui;
        Transform next = NextPlatform();
        string distance = next == null ? "none" : Gap(next).ToString("0.00", CultureInfo.InvariantCulture) + " ahead";
        Console.WriteLine("score " + Text("ScoreText") + " | jump " + Text("JumpScoreText") + " | next platform " + distance + " | " + ui.soundImage.sprite.name);
        ParticleSystem effect = GameObject.Find("ps2").GetComponent<ParticleSystem>();
        if (effect.isPlaying)
        {
            Console.WriteLine("centre hit: the effect plays");
            effect.Stop();
        }
        if (ui.reStartBtn.activeSelf)
            Console.WriteLine(ui.reStartBtn.GetComponent<Text>().text + " | " + ui.highestScore.GetComponent<Text>().text.Replace("\n", " "));
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }
}
