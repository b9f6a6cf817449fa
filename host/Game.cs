/*
 * Drives the game from outside. Start resets the engine, registers three scenes so their build
 * indices follow registration order, loads the menu at once and runs one frame so its behaviours
 * get Start. Command splits one text line into a verb and the rest, then advances frames, queues
 * input, works UI components found by object name, or prints scene state to the writer. Bad
 * numbers, key names or object names throw out of Command; an unknown verb is only reported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // The host's part: registers the scenes in build order, loads the menu and carries out the typed commands.
    public static class Game
    {
        public static void Start()
        {
            // Sets invariant culture for this thread and as the default for new ones, so
            // culture-sensitive parsing and printing always use '.' decimals.
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            // Reset also empties the scene list, so a second Start does not append the three
            // scenes again.
            Engine.Reset();
            SceneManager.AddScene("menu", Scenes.Menu);
            SceneManager.AddScene("sss", Scenes.Arena);
            SceneManager.AddScene("loseScreen", Scenes.LoseScreen);
            SceneManager.LoadScene("menu");
            // LoadScene only marks the scene as pending; applying it here builds the menu before
            // the first frame runs.
            SceneManager.ApplyLoad();
            Engine.Frame();
        }

        public static void Command(string line, TextWriter output)
        {
            // Splits at the first space only, so the rest keeps its spaces: "type a b" gives verb
            // "type" and text "a b".
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            // The last space separates a name from a trailing number, so "axis Horizontal 1" gives
            // name "Horizontal" and value "1". With no space, cut is -1 and Substring throws.
            int cut = rest.LastIndexOf(' ');
            switch (words[0])
            {
                case "wait":
                    // Converts seconds to whole frames: "wait 0.5" is 0.5 / (1/60) = 30 frames,
                    // and 0.51 rounds 30.6 up to 31.
                    Engine.Frames((int)Math.Round(Number(rest) / Engine.frameTime));
                    break;
                case "frames":
                    Engine.Frames(int.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(rest));
                    break;
                case "hold":
                    Input.Hold(Enum.Parse<KeyCode>(rest));
                    break;
                case "release":
                    Input.Release(Enum.Parse<KeyCode>(rest));
                    break;
                case "axis":
                    Input.SetAxis(rest.Substring(0, cut), Number(rest.Substring(cut + 1)));
                    break;
                case "type":
                    var field = Find("Terminal").GetComponent<TMP_InputField>();
                    field.text = rest;
                    // Setting text does not submit, so onSubmit is invoked to run its listeners as
                    // Enter would.
                    field.onSubmit.Invoke(rest);
                    break;
                case "click":
                    Find(rest).GetComponent<Button>().onClick.Invoke();
                    break;
                case "slide":
                    Find(rest.Substring(0, cut)).GetComponent<Slider>().value = Number(rest.Substring(cut + 1));
                    break;
                // Must come before the plain "show" case: with no name, it prints the scene, every
                // live text and every root position.
                case "show" when rest == "":
                    output.WriteLine("scene " + SceneManager.GetActiveScene().name);
                    foreach (var text in Engine.Live<TMP_Text>())
                        output.WriteLine(text.name + ": " + text.text);
                    foreach (var root in Engine.Live<Transform>().Where(t => t.parent == null))
                        output.WriteLine(root.name + " " + root.position);
                    break;
                case "show":
                    Show(Find(rest).transform, "", output);
                    break;
                case "":
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// Turns a missing object into an ArgumentException naming it, instead of a null reference
        /// later.
        /// </summary>
        static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

        /// <summary>
        /// Prints world position and local scale, indenting each level of children by two more
        /// spaces.
        /// </summary>
        static void Show(Transform t, string indent, TextWriter output)
        {
            output.WriteLine(indent + t.name + " " + t.position + " scale " + t.localScale);
            foreach (Transform child in t)
                Show(child, indent + "  ", output);
        }
    }
}
