using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches scene 0 as the example builds it, as a new start of the program would, and plays it
/// through the example's commands.
/// </summary>
static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "bridge-game-tests"));
    }

    public static UI Ui
    {
        get { return Program.Ui; }
    }

    // Prefs are "key=value"; what the console prints is returned.
    public static StringWriter Launch(string lang = "en_US.UTF-8", params string[] prefs)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Environment.SetEnvironmentVariable("LANG", lang);
        foreach (string key in new[] { "HighestScore", "CoinsNumber", "ReLifeScore", "SoundOpen" })
            PlayerPrefs.DeleteKey(key);
        foreach (string pref in prefs)
            PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        LocalizationManager.language = LocalizationManager.GetLanguage();
        typeof(LocalizationManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (AdmobInterface kept in UnityEngine.Object.FindObjectsOfType<AdmobInterface>())
            UnityEngine.Object.Destroy(kept.gameObject);
        Program.Launch();
        return output;
    }

    public static void Run(string command)
    {
        Assert.True(Program.Run(command), command);
    }

    public static float Gap
    {
        get { return Program.Gap(Program.NextPlatform()); }
    }

    // Holds the screen long enough for a bridge of that length.
    public static void Bridge(float length)
    {
        Run("hold " + (length / Scene0.BridgeSpeed).ToString(CultureInfo.InvariantCulture));
    }

    public static AudioSource Source(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>();
    }
}
