using System.IO;
using Host;
using TMPro;
using UnityEngine;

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

    public static object Setting(string name) => SettingsScript.Instance.Vars[name];

    public static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
}
