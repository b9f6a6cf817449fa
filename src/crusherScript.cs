/*
 * Puts two cubes at opposite arena edges along a random axis and line. Mode 0 waits delay1 at
 * length 1, mode 1 grows the cubes toward worldSize for delay2, and mode 2 shrinks them back to 1
 * for delay3 and then destroys the crusher. Each frame the cubes' length moves a share of the way
 * toward targSize.
 */
using UnityEngine;

public class crusherScript : MonoBehaviour
{
    public GameObject topCube;
    public GameObject bottomCube;

    public float currPos;

    public float currDelay;
    public float worldSize;

    public float delay1;
    public float delay2;
    public float delay3;

    public float targSize;
    public float growScale;

    // 0 = shrink in
    // 1 = grow
    // 2 = shrink out, delete
    public int mode;
    public int axis;

    public float width;
    // Start is called before the first frame update
    void Start()
    {
        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];

        delay1 = (float) SettingsScript.Instance.Vars["crusherDelay1"];
        delay2 = (float) SettingsScript.Instance.Vars["crusherDelay2"];
        delay3 = (float) SettingsScript.Instance.Vars["crusherDelay3"];

        width = (float) SettingsScript.Instance.Vars["crusherWidth"];
        growScale = (float) SettingsScript.Instance.Vars["crusherSpeedScale"];

        mode = 0;
        // With axis 1 the crusher runs along z at x = currPos and the cubes grow in z; with axis 0
        // it runs along x at z = currPos.
        axis = Random.value > 0.5 ? 1 : 0;
        // Keeps the line inside the central 80%; worldSize 20 gives [-8, 8].
        currPos = Random.Range(worldSize / 2 * -0.8f, worldSize / 2 * 0.8f);

        currDelay = delay1;

        targSize = 1;

        // vertical line on z axis
        if (axis == 1)
        {
            transform.position = new Vector3(currPos, 3, 0);

            // The cubes start at the two ends, worldSize / 2 from the parent. Grown to length
            // worldSize, a centred unit cube reaches the line's midpoint, so the two meet there.
            topCube.transform.localPosition = new Vector3(0, 0, worldSize / 2);
            bottomCube.transform.localPosition = new Vector3(0, 0, worldSize / -2);

            topCube.transform.localScale = new Vector3(width, 10f, 1f);
            bottomCube.transform.localScale = new Vector3(width, 10f, 1f);
        }
        else
        {
            transform.position = new Vector3(0, 3, currPos);

            topCube.transform.localPosition = new Vector3(worldSize / 2, 0, 0);
            bottomCube.transform.localPosition = new Vector3(worldSize / -2, 0, 0);

            topCube.transform.localScale = new Vector3(1f, 10f, width);
            bottomCube.transform.localScale = new Vector3(1f, 10f, width);
        }

        // Start needs laserWhite to be assigned.
        lineWhite = laserWhite.GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        currDelay -= Time.deltaTime;

        if (axis == 1)
        {
            // Each frame closes growScale * deltaTime * 60 of the remaining gap. At 60 fps with
            // growScale 0.05 that is 5% a frame: from 1 toward 20 the first step adds 0.95.
            topCube.transform.localScale += new Vector3(0, 0, (targSize - topCube.transform.localScale.z) * growScale * Time.deltaTime * 60);

            bottomCube.transform.localScale += new Vector3(0, 0, (targSize - bottomCube.transform.localScale.z) * growScale * Time.deltaTime * 60);
        }
        else
        {
            topCube.transform.localScale += new Vector3((targSize - topCube.transform.localScale.x) * growScale * Time.deltaTime * 60, 0, 0);

            bottomCube.transform.localScale += new Vector3((targSize - bottomCube.transform.localScale.x) * growScale * Time.deltaTime * 60, 0, 0);
        }

        // Each change of mode returns, so the next phase starts next frame. Mode 2 destroys the
        // crusher after delay3 whether or not the shrinking has finished.
        if (currDelay <= 0)
        {
            if (mode == 0)
            {
                mode = 1;
                currDelay = delay2;
                Debug.Log("GROW");
                targSize = worldSize;
                return;
            }

            if (mode == 1)
            {
                targSize = 1;
                currDelay = delay3;
                mode = 2;
                return;
            }

            if (mode == 2)
            {
                Object.Destroy(this.gameObject);
            }
        }
    }

    public GameObject laserWhite;
    private LineRenderer lineWhite;
}
