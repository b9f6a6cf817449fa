/*
 * Every spawnTime seconds, if enabled, places a spike bomb at a random point in the central 80% of
 * the arena. Near it goes a score orb, which is linked to the bomb so the bomb can remove it when
 * it becomes active.
 */
using UnityEngine;

public class SpikeBombController : MonoBehaviour
{
    public GameObject spikeBomb;
    public GameObject scoreOrb;

    public float spawnTime;
    public float currentTime;

    private float worldSize;

    public bool enabled;

    // Start is called before the first frame update
    void Start()
    {
        spawnTime = 1000;
        enabled = (bool) SettingsScript.Instance.Vars["enableSpikeBomb"];

        spawnTime = (float) SettingsScript.Instance.Vars["spikeBombTimer"];
        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];
        
        currentTime = spawnTime;
    }

    // Update is called once per frame
    void Update()
    {
        currentTime -= Time.deltaTime;

        if(currentTime <= 0)
        {
            // The timer resets even when disabled.
            currentTime = spawnTime;

            if(enabled)
            {
                GameObject spawnedScoreOrb = GameObject.Instantiate(scoreOrb);

                float safezone = worldSize / 2;

                GameObject spawned = GameObject.Instantiate(spikeBomb);

                // Example: worldSize 20 gives a safezone of 10, so the bomb's x and z fall in [-8,
                // 8].
                float spawnX = Random.Range(safezone * 0.8f * -1f, safezone * 0.8f);
                float spawnZ = Random.Range(safezone * 0.8f * -1f, safezone * 0.8f);

                spawned.transform.position = new Vector3(spawnX, 0, spawnZ);
                
                // Each axis gets an offset of 2 to 3.5 with a random sign, so the orb is at least
                // 2 units off on both x and z. With worldSize 20 its coordinates can reach ±11.5.
                spawnedScoreOrb.transform.position = new Vector3(
                    spawnX + (Random.Range(2f, 3.5f) * (Random.value < 0.5f ? 1 : -1)),
                    0.5f,
                    spawnZ + (Random.Range(2f, 3.5f) * (Random.value < 0.5f ? 1 : -1))
                );
                
                // SpikeBombScript destroys this orb when the bomb becomes active.
                spawned.GetComponent<SpikeBombScript>().orb = spawnedScoreOrb;
            }
        }
    }
}
