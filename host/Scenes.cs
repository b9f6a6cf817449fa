using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    // Each scene's objects and components, created in code as the scene file would hold them.
    static class Scenes
    {
        static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        static TextMeshProUGUI Text(string name, Transform parent = null) => Make(name, parent).AddComponent<TextMeshProUGUI>();

        static TextAsset Preset(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "presets", file)));

        public static void Menu()
        {
            Make("Settings").AddComponent<SettingsScript>();

            var menu = Make("MainMenu").AddComponent<MainMenuScript>();
            menu.filePresetDefault = Preset("default.txt");
            menu.filePreset1 = Preset("preset1.txt");
            menu.filePreset2 = Preset("preset2.txt");
            menu.filePreset3 = Preset("preset3.txt");
            menu.filePreset4 = Preset("preset4.txt");
            menu.textPresetContents = Text("PresetContents");
            menu.textCurrentPresetLabel = Text("PresetLabel");

            var terminal = Make("Terminal");
            var field = terminal.AddComponent<TMP_InputField>();
            field.textComponent = Text("TerminalText", terminal.transform);
            var controller = terminal.AddComponent<menuInputTerminalController>();
            controller.terminalInputField = field.textComponent.gameObject;
            controller.MainMenu = menu.gameObject;
            field.onSubmit.AddListener(_ => controller.submitTerminal());

            Make("Play").AddComponent<Button>().onClick.AddListener(menu.PlayGame);

            var slider = Make("Slider");
            var display = slider.AddComponent<SliderScript>();
            display.title = "worldSize";
            display.value = 20;
            display.TitleText = Text("SliderTitle", slider.transform);
            display.ValueText = Text("SliderValue", slider.transform);
            var control = slider.AddComponent<Slider>();
            control.value = 20;
            control.onValueChanged.AddListener(display.ValueChange);
        }
    }
}
