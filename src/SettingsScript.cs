/*
 * Holds game settings as a singleton that survives scene loads; other scripts read and write Vars
 * by string key through Instance. loadDefault rebuilds PresetDef and copies it into Vars, and
 * loadPreset starts from those defaults and overrides keys. Values are boxed, so each reader must
 * cast to the exact stored type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// handles changing settings
public class SettingsScript : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake that finds it empty.
    /// </summary>
    public static SettingsScript Instance { get; private set; }

    public void loadDefault()
    {
        // Hashtable.Add throws on a key that already exists, so both tables must be cleared before
        // they are filled again.
        PresetDef.Clear();
        Vars.Clear();

        PresetDef.Add("mode", 0);
        PresetDef.Add("maxNumJumps", 3);
        PresetDef.Add("playerSpeed", 13f);
        PresetDef.Add("spawnSpeed", 7f);
        PresetDef.Add("holeSize", 5f);
        PresetDef.Add("groundRotSpeed", 0f);
        PresetDef.Add("collisionsToggle", true);
        PresetDef.Add("fallingTiles", false);
        PresetDef.Add("tileSpawnDelay", 2.5f);
        PresetDef.Add("tileFallDelay", 1.5f);
        PresetDef.Add("tileSize", 3f);
        PresetDef.Add("currentPreset", 0);
        PresetDef.Add("groundMode", 0);
        PresetDef.Add("worldSize", 20f);
        PresetDef.Add("scoreMode", 0);
        PresetDef.Add("numOrbs", 1);
        PresetDef.Add("finalScore", 0f);
        PresetDef.Add("spikeBombStartDelay", 3f);
        PresetDef.Add("spikeBombActiveDelay", 3f);
        PresetDef.Add("obstacleWidth", 1f);
        PresetDef.Add("obstacleMoveSpeed", 5f);
        
        // Clone makes a separate table, so later writes to Vars leave PresetDef as it was.
        Vars = (Hashtable) PresetDef.Clone();
    }

    public Hashtable Vars = new Hashtable();
    public Hashtable PresetDef = new Hashtable();
    public List<string> currentVariables = new List<string>();

    public string[,] loadedPreset = new string[50,2];

    void Awake()
    {
        foreach (DictionaryEntry entry in Vars)
        {
            Debug.Log(entry.Key.ToString() + " " + entry.Value.ToString());
        }

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second copy, for example from a scene holding this object being loaded again,
            // destroys its whole GameObject so that only one settings table exists.
            Destroy(gameObject);
        }
    }

    public void loadPreset(int preset)
    {
        // Every preset starts from the full defaults, so keys it does not set keep their default
        // values; an unknown preset number gives just the defaults.
        loadDefault();

        switch(preset)
        {
            case 0:
                break;
            case 1:
                // Indexer assignment adds or replaces a key and, unlike Add, does not throw on an
                // existing key.
                Vars["spawnSpeed"] = 4.5f;
                Vars["holeSize"] = 5f;
                Vars["fallingTiles"] = true;
                Vars["groundRotSpeed"] = 0f;
                Vars["maxNumJumps"] = 3;
                Vars["collisionsToggle"] = true;
                Vars["tileSpawnDelay"] = 20f;
                Vars["tileFallDelay"] = 1f;
                Vars["tileSize"] = 3f;
                Vars["worldSize"] = 50f;
                Vars["playerSpeed"] = 20f;
                Vars["obstacleWidth"] = 2f;
                Vars["groundMode"] = 0;
                Vars["scoreMode"] = 1;
                Vars["numOrbs"] = 3;
                Vars["currentPreset"] = 1;
                break;
            
        }
    }

    public string GetCode()
    {
        return "test";
    }
}
