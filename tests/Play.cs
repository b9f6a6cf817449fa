using System;
using System.IO;
using Host;
using TMPro;
using UnityEngine;
using Xunit;

// Plays the game the way the start does: typed commands, then a look at what they left.
static class Play
{
    public static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands)
            Game.Command(command, output);
        return output.ToString();
    }

    // Starts the game, types the settings into the menu's terminal and presses Play.
    public static void Enter(params string[] settings)
    {
        Game.Start();
        foreach (var setting in settings)
            Run("type " + setting);
        Run("click Play", "frames 1");
    }

    public static object Setting(string name) => SettingsScript.Instance.Vars[name];

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    public static Transform Player => Find("Player").transform;

    public static void PutPlayer(float x, float z) => Player.position = new Vector3(x, 1.5f, z);

    public static bool Lost => Time.timeScale == 0;

    // Runs frames until done holds, for at most the given seconds.
    public static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
            Engine.Frame();
        Assert.True(done(), "not reached in " + seconds + " s");
    }
}
