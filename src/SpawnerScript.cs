/*
 * Spawns a wall obstacle every spawnDelay seconds once initialWait has run out. It tags the wall
 * and its children "Crushable" so the player sensors see it, and picks a side that is never
 * opposite the last side used.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject obstacle;
    public float spawnDelay;
    private float timeRem;
    // 0 = south
    // 1 = east
    // 2 = north
    // 3 = west
    private int lastUsedMode;

    public float initialWait = 2f;

    /// <summary>
    /// This field hides the inherited enabled property, so setting it only stops spawning; Update
    /// keeps running.
    /// </summary>
    public bool enabled;
    
    // Start is called before the first frame update
    void Start()
    {
        // Needs "basicWallsTimer" as a boxed float and "enableBasicWalls" as a boxed bool.
        spawnDelay = (float) SettingsScript.Instance.Vars["basicWallsTimer"];
        enabled = (bool) SettingsScript.Instance.Vars["enableBasicWalls"];
        timeRem = spawnDelay;
    }

    // Update is called once per frame
    void Update()
    {
        initialWait -= Time.deltaTime;
        // Both timers run from the first frame, and timeRem keeps falling during the wait. With
        // initialWait 2 and spawnDelay 1.5, the first wall comes when the wait ends at 2 s.
        timeRem -= Time.deltaTime;

        if (timeRem < 0 && initialWait < 0)
        {
            // The timer resets even when disabled, so spawning keeps its rhythm if the flag
            // changes.
            timeRem = spawnDelay;

            Debug.LogFormat("{0} {1}", spawnDelay, SettingsScript.Instance.Vars["basicWallsTimer"]);

            if(enabled)
                spawnObstacle();
        }
    }

    // Spawn Basic obstacle
    void spawnObstacle()
    {
        GameObject wall = Object.Instantiate(obstacle);
        wall.tag = "Crushable";

        // Only direct children are tagged; deeper descendants keep their own tags.
        foreach (Transform child in wall.transform)
        {
            child.gameObject.tag = "Crushable";
        }

        int genMode = 0;

        // Each choice leaves out the side opposite the last one. After 0 (south), for example, it
        // picks south, east or west. lastUsedMode starts at 0, so the first wall is never north.
        switch (lastUsedMode)
        {
            case 0:
                genMode = new int[] { 0, 1, 3 }[Random.Range(0, 3)];
                break;

            case 1:
                genMode = new int[] { 0, 1, 2 }[Random.Range(0, 3)];
                break;
            
            case 2:
                genMode = new int[] { 1, 2, 3 }[Random.Range(0, 3)];
                break;
            
            default:
                genMode = new int[] { 0, 2, 3 }[Random.Range(0, 3)];
                break;
        }

        lastUsedMode = genMode;

        wall.GetComponent<holeObstacleScript>().mode = genMode;

        return;
    }
}
