/*
 * Runs one spike bomb through three modes on a countdown. In mode 0 a red warning laser's top
 * drops as startDelay runs out. In mode 1 the bomb rises by jumpHeight for activeDelay seconds and
 * removes its linked orb. In mode 2 it sinks and is destroyed below y -50.
 */
using UnityEngine;

public class SpikeBombScript : MonoBehaviour
{
    public float startDelay;
    public float activeDelay;
    public float currentDelay;
    public float jumpHeight;
    public float sizeScale;

    // 0 = warning laser
    // 1 = active
    // 2 = sinking, then deleted
    public int mode;
    
    public GameObject spikes1;
    public GameObject spikes2;

    public GameObject laserRed;
    public GameObject laserWhite;

    private LineRenderer lineRed;
    private LineRenderer lineWhite;

    public float laserHeight;
    public float laserHeightMax;

    public GameObject orb;

    // Start is called before the first frame update
    void Start()
    {
        laserHeightMax = 20;
        laserHeight = laserHeightMax;

        lineRed = laserRed.GetComponent<LineRenderer>();
        lineWhite = laserWhite.GetComponent<LineRenderer>();

        // A starting laser from 20 down to 8 above the bomb; the first Update redraws it.
        Vector3[] redArr = new Vector3[] { new Vector3(0, laserHeightMax, 0) + transform.position, new Vector3(0, laserHeightMax, 0) + transform.position, new Vector3(0, 8, 0) + transform.position };

        lineRed.positionCount = 3;
        lineRed.SetPositions(redArr);

        startDelay = (float) SettingsScript.Instance.Vars["spikeBombStartDelay"];
        activeDelay = (float) SettingsScript.Instance.Vars["spikeBombActiveDelay"];
        sizeScale = (float) SettingsScript.Instance.Vars["spikeBombSizeScale"];
        
        currentDelay = startDelay;

        jumpHeight = 1.5f;

        mode = 0;

        // Only x and z are scaled; the height stays the same.
        transform.localScale = new Vector3((sizeScale * transform.localScale.x), (transform.localScale.y), (sizeScale * transform.localScale.z));
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown runs in every mode; in mode 2 it goes negative but no branch acts on it.
        currentDelay -= Time.deltaTime;

        if(mode == 2)
        {
            // -0.1 * 60 gives a steady sink of 6 units per second at any frame rate.
            transform.position += new Vector3(0, -0.1f, 0) * Time.deltaTime * 60;

            if(transform.position.y < -50)
            {
                Object.Destroy(this.gameObject);
            }
        } 

        if(mode == 0)
        {
            // The laser top falls in a straight line from the maximum to 0. With startDelay 3,
            // after 1.5 s it is 20 - (1.5 / 3 * 20) = 10.
            laserHeight = laserHeightMax - ((startDelay - currentDelay) / startDelay * laserHeightMax);

            // The first two points are the same, so the line is one vertical segment from the
            // laser top down to the bomb.
            Vector3[] positions = new Vector3[] { new Vector3(0, laserHeight, 0) + transform.position, new Vector3(0, laserHeight, 0) + transform.position, new Vector3(0, 0, 0) + transform.position };
            lineRed.positionCount = 3;
            lineRed.SetPositions(positions);
        }

        if(currentDelay <= 0)
        {
            if(mode == 0)
            {
                // Mode 0's drawing block has already run this frame, and mode is 1 from now on, so
                // the destroyed LineRenderers are not used again.
                transform.position = new Vector3(transform.position.x, transform.position.y + jumpHeight, transform.position.z);
                currentDelay = activeDelay;
                mode = 1;
                Object.Destroy(lineRed);
                Object.Destroy(lineWhite);

                // A destroyed Unity object compares equal to null, so an orb removed elsewhere is
                // skipped too.
                if(orb != null)
                {
                    Debug.Log("THIS SPIKE BOMB HAS AN ORB ATTACHED");
                    Object.Destroy(orb);
                }
            }
            else if(mode == 1)
            {
                mode = 2;
            }
        }
    }

    private void DrawX(Vector3[] pos)
    {
        // Gives both lines the same three points. It must run before mode 1, because both
        // renderers are destroyed then.
        lineRed.positionCount = 3;
        lineRed.SetPositions(pos);

        lineWhite.positionCount = 3;
        lineWhite.SetPositions(pos);
    }
}
