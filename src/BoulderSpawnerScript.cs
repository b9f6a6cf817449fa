/*
 * Every spawnTime seconds, when the enableGrowBomb setting is on, drops a cluster of six boulders
 * around one random point in the arena, each paired with a ground-level drop indicator that
 * follows it.
 */
using UnityEngine;

public class BoulderSpawnerScript : MonoBehaviour
{
    public GameObject boulder;
    public GameObject dropIndicator;

    public float spawnTime = 5.0f;

    public float currentTime;

    public float worldSize;
    public bool enabled;
    // Start is called before the first frame update
    void Start()
    {
        worldSize = (float)SettingsScript.Instance.Vars["worldSize"];
        enabled = (bool)SettingsScript.Instance.Vars["enableGrowBomb"];
        // The inspector value is replaced here, so the interval is always 2.3 seconds.
        spawnTime = 2.3f;
        currentTime = spawnTime;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;
        if (currentTime <= 0)
        {
            currentTime = spawnTime;
            if (enabled)
            {
                float x, z, u, l;
                float r = 2.0f;

                // Spawns stay within the central 80% of the world on each axis; worldSize 20 gives
                // l = -8 and u = 8.
                u = worldSize / 2 * 0.8f;
                l = worldSize / 2 * -0.8f;

                x = Random.Range(l, u);
                z = Random.Range(l, u);

                for (int i = 0; i <= 5; i++)
                {
                    GameObject b = Instantiate(boulder);
                    // Each boulder lands up to r = 2 from the cluster centre, clamped back into
                    // [l, u], and starts 15 to 30 units up.
                    b.transform.position = new Vector3(Mathf.Clamp(x + Random.Range(-1 * r, r), l, u), Random.Range(15f, 30f), Mathf.Clamp(z + Random.Range(-1 * r, r), l, u));

                    GameObject d = Instantiate(dropIndicator);
                    d.transform.position = new Vector3(b.transform.position.x, 0, b.transform.position.z);
                    // The indicator holds the boulder so it can remove itself once the boulder
                    // reaches y = 0.
                    d.GetComponent<DropIndicatorScript>().boulder = b;
                }
            }
        }

    }
}
