/*
 * A bomb that falls under physics, settles on the ground, then runs a timed three-stage sequence
 * through currentDelay and mode. Update counts the delay down, swaps the physics parts for a
 * trigger mesh on landing, and moves mode from 0 to 1 to 2 each time the delay runs out. In mode 1
 * it swells flat and wide and a player touching it loses; in mode 2 it grows tall while climbing
 * until it is removed.
 */
using System;
using UnityEngine;

public class growBombScript : MonoBehaviour
{
    public float delay1;
    public float delay2;
    public float delay3;
    /// <summary>
    /// Seconds left in the current stage; it starts at delay1 and is refilled with delay2, then
    /// delay3, as mode advances.
    /// </summary>
    public float currentDelay;
    public float growTarget;
    public float growScale;
    /// <summary>
    /// Stage: 0 waiting, 1 flat growth when contact is lethal, 2 rising; it stays 2 until the
    /// object is destroyed.
    /// </summary>
    public int mode;
    public float upwardSpeed;
    public SphereCollider sphereCol;
    public Rigidbody rb;
    public MeshCollider meshCol;
    // Start is called before the first frame update
    void Start()
    {
        delay1 = (float)SettingsScript.Instance.Vars["growBombDelay1"];
        delay2 = (float)SettingsScript.Instance.Vars["growBombDelay2"];
        delay3 = (float)SettingsScript.Instance.Vars["growBombDelay3"];
        growTarget = (float)SettingsScript.Instance.Vars["growBombMaxSize"];
        growScale = (float)SettingsScript.Instance.Vars["growBombGrowScale"];
        currentDelay = delay1;
        sphereCol = gameObject.AddComponent<SphereCollider>();
        rb = gameObject.AddComponent<Rigidbody>();
        rb.freezeRotation = true;
    }

    // Update is called once per frame
    void Update()
    {
        currentDelay -= UnityEngine.Time.deltaTime;
        if(transform.position.y < -0.5f)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        // Treated as landed once it is below a height of 5 and no longer falling; the sphere and
        // Rigidbody are swapped for a convex trigger mesh so the bomb can register OnTriggerEnter.
        if(transform.GetComponent<Rigidbody>() != null && transform.GetComponent<Rigidbody>().velocity.y >= -0.01f && transform.position.y < 5f)
        {
            Debug.Log("hit ground");
            UnityEngine.Object.Destroy(sphereCol);
            UnityEngine.Object.Destroy(transform.GetComponent<Rigidbody>());
            meshCol = gameObject.AddComponent<MeshCollider>();
            meshCol.convex = true;
            meshCol.isTrigger = true;
        }
        if(mode == 1)
        {
            // Each axis closes a fraction of its remaining gap to the target per second, so growth
            // slows near it; height aims for only 30% of growTarget. E.g. target 10, x at 1,
            // growScale 2 and a 0.02 s frame adds 0.36 to x.
            transform.localScale += new Vector3((growTarget - transform.localScale.x)*growScale,(growTarget*0.3f - transform.localScale.y)*growScale,(growTarget*1f - transform.localScale.z)*growScale) * UnityEngine.Time.deltaTime;
            upwardSpeed = 0f;
        }
        if(mode == 2)
        {
            transform.localScale += new Vector3((growTarget - transform.localScale.x)*growScale,(growTarget*1f - transform.localScale.y)*growScale,(growTarget*1f - transform.localScale.z)*growScale) * UnityEngine.Time.deltaTime;
            transform.position += new Vector3(0f,upwardSpeed,0f) * UnityEngine.Time.deltaTime;
            // Speed gains 0.4 each frame, not scaled by deltaTime.
            upwardSpeed += 0.4f;
            if(transform.position.y >= 30f)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
        }
        // Mode 2 has no branch here, so after the last stage the delay keeps running below zero
        // with no further effect.
        if(currentDelay <= 0)
        {
            if(mode == 0)
            {
                UnityEngine.Object.Destroy(transform.GetComponent<Rigidbody>());
                currentDelay = delay2;
                mode = 1;
            }
            else if(mode == 1)
            {
                currentDelay = delay3;
                mode = 2;
            }
        }
    }
    public void OnTriggerEnter(Collider col)
    {
        // meshCol is set only after landing, so this cannot fire while the bomb is still falling.
        if(col.name == "Player" && meshCol != null && mode == 1)
        {
            Debug.Log("GROW BOMB COLLIDE");
            GameObject.Find("/Player").GetComponent<PlayerController>().playerLost();
        }
    }
}
