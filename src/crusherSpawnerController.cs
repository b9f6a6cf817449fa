/*
 * Every 2 seconds, if "enableCrusher" is set, creates a crusher from the prefab;
 * crusherScript.Start then picks the axis and line and places it.
 */
using UnityEngine;

public class crusherSpawnerController : MonoBehaviour
{
    public GameObject crusher;

    public float spawnTime;
    public float currentTime;

    public float worldSize;

    public bool enabled;

    // Start is called before the first frame update
    void Start()
    {
        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];
        enabled = (bool) SettingsScript.Instance.Vars["enableCrusher"];

        // A fixed 2-second interval that overrides the inspector value.
        spawnTime = 2f;
        currentTime = spawnTime;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;

        if(currentTime <= 0)
        {
            // The timer resets before the enabled check, so a disabled spawner keeps cycling.
            currentTime = spawnTime;

            if(enabled)
            {
                float safezone = worldSize / 2 * 0.8f;
                float spawnzone = worldSize / 2 * -0.8f;

                // Created at the prefab's position; the crusher's own Start then moves it.
                GameObject spawned = GameObject.Instantiate(crusher);

                float spawnX = Random.Range(spawnzone, safezone);
                float spawnZ = Random.Range(spawnzone, safezone);
            }
        }
    }
}
