/*
 * Handles a line typed into the menu's settings terminal. Input starting with "load " passes the
 * rest to MainMenuScript.loadPreset. Any other input is split on spaces; when it holds exactly a
 * known setting name and one value, the value is parsed to the setting's current type and stored
 * in SettingsScript's Vars, and then the menu's preset text is refreshed.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class menuInputTerminalController : MonoBehaviour
{
    public GameObject terminalInputField;
    public GameObject MainMenu;
    public void submitTerminal()
    {
        // The text comes from the TextMeshPro display object rather than from the input field,
        // which is cleared on the next line.
        string userInput = terminalInputField.GetComponent<TextMeshProUGUI>().text;
        GetComponent<TMP_InputField>().text = "";
        Debug.Log(userInput);
        string[] inputSplit = userInput.Split(' ');
        Debug.LogFormat("split array length: {0}",inputSplit.Length);
        // Remove(0,5) drops the five characters of "load ", so "load hard" loads the preset
        // "hard".
        if(userInput.StartsWith("load "))
        {
            Debug.LogFormat("LOAD THE PRESET: {0}",userInput.Remove(0,5));
            MainMenu.GetComponent<MainMenuScript>().loadPreset(userInput.Remove(0,5));
        }
        else
        {
            // Input with more or fewer than one space changes nothing, though the preset text is
            // still refreshed.
            if(inputSplit.Length == 2)
            {
                Debug.LogFormat("split contains: `{0}` `{1}`",inputSplit[0],inputSplit[1]);
                if(SettingsScript.Instance.Vars.Contains(inputSplit[0]))
                {
                    Debug.Log("contained");
                    Debug.Log(SettingsScript.Instance.Vars[inputSplit[0]].GetType());
                    // Switching on the runtime type name keeps each setting's type fixed: a float
                    // setting takes only text that parses as a float, and a failed parse leaves
                    // the old value in place.
                    switch (SettingsScript.Instance.Vars[inputSplit[0]].GetType().ToString())
                    {
                        case "System.Single":
                            Debug.LogFormat("Float '{0}'",inputSplit[1]);
                            float T;
                            // Zero-width space characters (U+200B) are trimmed from both ends
                            // before parsing so they do not make TryParse fail.
                            if (float.TryParse(inputSplit[1].Trim(new char[] { '\u200B' }), out T))
                            {
                                SettingsScript.Instance.Vars[inputSplit[0]] = T;
                            }
                            else
                            {
                                Debug.Log("ERROR PARSING INPUTTED VALUE");
                            }
                            break;
                        case "System.Int32":
                            Debug.Log("Int");
                            Debug.Log(inputSplit[1]);
                            int Tint;
                            if (int.TryParse(inputSplit[1].Trim(new char[] { '\u200B' }), out Tint))
                            {
                                SettingsScript.Instance.Vars[inputSplit[0]] = Tint;
                            }
                            else
                            {
                                Debug.Log("ERROR PARSING INPUTTED VALUE");
                            }
                            break;
                        case "System.Boolean":
                            Debug.Log("Bool");
                            Debug.Log(inputSplit[1]);
                            bool Tbool;
                            // bool.TryParse accepts "true" or "false" in any letter case.
                            if (bool.TryParse(inputSplit[1].Trim(new char[] { '\u200B' }), out Tbool))
                            {
                                SettingsScript.Instance.Vars[inputSplit[0]] = Tbool;
                            }
                            else
                            {
                                Debug.Log("ERROR PARSING INPUTTED VALUE");
                            }
                            break;
                        // Settings of any other type, such as strings, cannot be changed from the
                        // terminal.
                        default:
                            Debug.Log("Default");
                            break;
                    }
                }
            }
            MainMenu.GetComponent<MainMenuScript>().updatePresetText();
        }
        GetComponent<TMP_InputField>().text = "";
    }
}
