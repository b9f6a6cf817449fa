/*
 * A ground tile that drops out from under the player and then comes back, when falling tiles are
 * enabled. status goes from 0 to 1 to 2 and back to 0. OnTriggerEnter starts the countdown when
 * the player touches a tile whose mode is 1. Update then grows the delayIndicator until the drop,
 * hides the parent tile and makes its collider a trigger for delayDropTime, and finally restores
 * it.
 */
using UnityEngine;

public class tileGroundScript : MonoBehaviour
{
    private float currentDelay;
    public Material defaultMaterial;
    public Material secondMaterial;
    public GameObject delayIndicator;
    public int mode;
    /// <summary>
    /// 0 idle, 1 counting down to the drop, 2 dropped and waiting to return.
    /// </summary>
    private float status;
    public float tileSize;
    public float delayBeforeDrop;
    public float delayDropTime;
    public bool fallingTiles;
    
    void Start()
    {
        tileSize = (float)SettingsScript.Instance.Vars["tileSize"];
        delayBeforeDrop = (float)SettingsScript.Instance.Vars["tileFallDelay"];
        delayDropTime = (float)SettingsScript.Instance.Vars["tileSpawnDelay"];
        fallingTiles = (bool)SettingsScript.Instance.Vars["enableFallingTiles"];
        delayIndicator.transform.localScale = new Vector3(0,0.1f,0);
    }

    void Update()
    {
        if(fallingTiles == true)
        {
            if(mode == 1 && status == 1)
            {
                currentDelay -= UnityEngine.Time.deltaTime;
                
                // Share of the drop delay used up, clamped to 0 to 1; e.g. delayBeforeDrop 2 with
                // 0.5 s left gives 0.75.
                float scaleAmount = 1f - (currentDelay / delayBeforeDrop);
                scaleAmount = UnityEngine.Mathf.Clamp(scaleAmount,0,1);
                delayIndicator.transform.localScale = new Vector3(scaleAmount,0.1f,scaleAmount);
                if(currentDelay <= 0)
                {
                    delayIndicator.transform.localScale  = new Vector3(0,0.1f,0);
                    status = 2;
                    currentDelay = delayDropTime;

                    // A trigger collider no longer holds the player up, so the player can fall
                    // through while the tile is hidden.
                    transform.parent.GetComponent<BoxCollider>().isTrigger = true;
                    transform.parent.GetComponent<MeshRenderer>().enabled = false;
                }
            }

            if(mode == 1 && status == 2)
            {
                currentDelay -= UnityEngine.Time.deltaTime;
                
                // Not clamped here, so on the last frame the value can go slightly past 1 before
                // the reset below.
                float scaleAmount = 1f - (currentDelay / delayDropTime);
                delayIndicator.transform.localScale = new Vector3(scaleAmount,0.1f,scaleAmount);
                // The indicator sits below the tile's position while the tile is gone.
                delayIndicator.transform.localPosition = new Vector3(0,-1,0);
                if(currentDelay <= 0)
                {
                    delayIndicator.transform.localScale  = new Vector3(0,0.1f,0);
                    // Puts the indicator back on top of the tile, ready for the next cycle.
                    delayIndicator.transform.localPosition = new Vector3(0,0.48f,0);
                    status = 0;
                    currentDelay = 0;

                    transform.parent.GetComponent<BoxCollider>().isTrigger = false;
                    transform.parent.GetComponent<MeshRenderer>().enabled = true;
                    transform.parent.GetComponent<MeshRenderer>().sharedMaterial = defaultMaterial;
                }
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(fallingTiles == true)
        {
            // Only an idle tile reacts, so touching it during the countdown or while it is dropped
            // does not restart the timer.
            if(col.name == "Player" && mode == 1 && status == 0)
            {
                transform.parent.GetComponent<MeshRenderer>().sharedMaterial = secondMaterial;

                status = 1;
                currentDelay = delayBeforeDrop;
            }
        }
    }
}
