/*
 * Menu for choosing a settings preset. loadPresetFile parses a preset text asset into
 * SettingsScript.Instance.Vars and keeps the names in load order in currentVariables.
 * updatePresetText shows those settings 15 to a page, and the arrow keys turn the pages. Start
 * loads the default preset, and loadPreset maps a button argument to one of five assets and then
 * refreshes the text. A preset holds "name,value" lines in blocks, where each '}' moves the value
 * type from int to float to bool, and a "dependent" line pulls in the default preset without
 * clearing.
 */
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    public TextAsset filePresetDefault;
    public TextAsset filePreset1;
    public TextAsset filePreset2;
    public TextAsset filePreset3;
    public TextAsset filePreset4;

    public TextAsset setupFile;

    public TextMeshProUGUI textPresetContents;
    public int page;
    public int maxPage;
    public int itemsPerPage;
    public TextMeshProUGUI textCurrentPresetLabel;

    // Start is called before the first frame update
    void Start()
    {
        page = 0;
        // updatePresetText recomputes maxPage, so this value only lasts until that call below.
        maxPage = 3;
        itemsPerPage = 15;

        textCurrentPresetLabel.text = "Current Preset: Default";

        loadPresetFile(filePresetDefault, true);

        updatePresetText();
    }

    // Update is called once per frame
    void Update()
    {
        // CameraController locks and hides the cursor; this frees it again each frame while the
        // menu runs.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;




        // Paging wraps around: left from page 0 goes to maxPage, and right from maxPage goes back
        // to 0.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            page--;
            if (page < 0)
            {
                page = maxPage;
            }
            updatePresetText();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            page++;
            if (page > maxPage)
            {
                page = 0;
            }
            updatePresetText();
        }


    }



    //Buttons
    // Start game / level
    public void PlayGame()
    {
        // Loads whichever scene follows this one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void updatePresetText()
    {
        // Count and itemsPerPage are ints, so the division already rounds down; 31 settings at 15
        // per page give maxPage 2, so pages run 0 to 2.
        maxPage = (int)Mathf.Floor(SettingsScript.Instance.currentVariables.Count / itemsPerPage);
        textPresetContents.text = ("page " + page + "/" + maxPage) + "\n\n";

        //number of pages is (numitem/itemsperpage)



        Debug.LogFormat("max page: {0}", maxPage);


        // Page p covers indices p * 15 through p * 15 + 14; the check below stops early on the
        // last page.
        for (int i = (page * itemsPerPage); i <= (page * itemsPerPage) + (itemsPerPage-1); i++)
        {
            if (SettingsScript.Instance.currentVariables.Count <= i)
                break;

            textPresetContents.text += SettingsScript.Instance.currentVariables[i];
            textPresetContents.text += " - ";
            textPresetContents.text += SettingsScript.Instance.Vars[SettingsScript.Instance.currentVariables[i]];

            textPresetContents.text += "\n";
        }
       

    }

    public void loadPreset(string preset)
    {
        Debug.LogFormat("load preset: {0}", preset);

        Debug.Log(preset);

        // The last character of the argument is dropped before matching, so a button must pass the
        // preset name plus one more character; an empty string throws here.
        preset = preset.Remove(preset.Length - 1, 1);


        switch (preset)
        {
            case "default":
                loadPresetFile(filePresetDefault, true);
                textCurrentPresetLabel.text = "Current Preset: Default";
                break;
            case "preset1":
                loadPresetFile(filePreset1, true);
                textCurrentPresetLabel.text = "Current Preset: 1";
                break;
            case "preset2":
                loadPresetFile(filePreset2, true);
                textCurrentPresetLabel.text = "Current Preset: 2";
                break;
            case "preset3":
                loadPresetFile(filePreset3, true);
                textCurrentPresetLabel.text = "Current Preset: 3";
                break;
            case "preset4":
                loadPresetFile(filePreset4, true);
                textCurrentPresetLabel.text = "Current Preset: 4";
                break;

            default:
                Debug.Log("no match");

                break;
        }

        updatePresetText();
    }

    public void loadPresetFile(TextAsset file, bool clear)
    {
        Debug.Log("loading preset");

        // Splits on '\n' only; each resulting line is handled on its own.
        string[] lines = file.text.Split("\n"[0]);


        // Value type for the current block; each '}' moves it one step, so the order of blocks in
        // the file decides how values are parsed.
        int mode = 0;//0 is int, 1 is float, 2 is bool

        if (clear == true)
        {
            SettingsScript.Instance.Vars.Clear();
            SettingsScript.Instance.currentVariables.Clear();
        }


        for (int i = 0; i < lines.Length; i++)
        {
            string[] tempArray = lines[i].Split(","[0]);
            Debug.LogFormat("line[i]: {0} {1}", lines[i], SettingsScript.Instance.Vars.Count);

            // Blank lines are skipped, and '{' lines below carry no data.
            if (lines[i].Length == 0)
                continue;

            if (lines[i][0] == '{')
            {

            }
            else if (lines[i][0] == '}')
            {
                mode++;
            }
            else
            {
                // Loads the default preset into the table without clearing it. The recursive call
                // starts its own mode at 0, and later lines in this file then override the
                // defaults through the update branch.
                if (tempArray[0] == "dependent")
                {
                    Debug.Log("match dependent");
                    //use the default dependencies
                    loadPresetFile(filePresetDefault, false);
                }
                else
                {
                    Debug.Log(tempArray[0]);
                    if (SettingsScript.Instance.Vars.ContainsKey(tempArray[0])) // if key already exists in hashtable for some reason, update it
                    {
                        Debug.LogFormat("UPDATED hashtable: {0} = {1}, previously {2}", tempArray[0], tempArray[1], SettingsScript.Instance.Vars[tempArray[0]]);

                        // The type comes from the current block, not from the value already
                        // stored, so an override can change a key's type.
                        switch (mode)
                        {
                            case 0:
                                SettingsScript.Instance.Vars[tempArray[0]] = (int.Parse(tempArray[1]));
                                break;
                            case 1:
                                SettingsScript.Instance.Vars[tempArray[0]] = (float.Parse(tempArray[1], CultureInfo.InvariantCulture));
                                break;
                            case 2:
                                SettingsScript.Instance.Vars[tempArray[0]] = (bool.Parse(tempArray[1]));

                                break;
                        }
                    }
                    else
                    {
                        Debug.Log("else");
                        // A name is added only on first sight, so page order follows first
                        // appearance across the default and the chosen preset.
                        SettingsScript.Instance.currentVariables.Add(tempArray[0]);

                        // A line past the third block lists the name but stores no value. A parse
                        // error, or a line with no comma, throws and leaves the table partly
                        // loaded.
                        switch (mode)
                        {
                            case 0:
                                SettingsScript.Instance.Vars.Add(tempArray[0], (int.Parse(tempArray[1])));
                                break;
                            case 1:
                                SettingsScript.Instance.Vars.Add(tempArray[0], (float.Parse(tempArray[1], CultureInfo.InvariantCulture)));
                                break;
                            case 2:
                                SettingsScript.Instance.Vars.Add(tempArray[0], (bool.Parse(tempArray[1])));

                                break;
                        }
                        Debug.LogFormat("ADDED to hashtable: {0} = {1}", tempArray[0], tempArray[1]);
                    }
                }



            }

        }


    }
}
