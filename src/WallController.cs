/*
 * Sizes and places four walls around a square arena of side worldSize centred on the origin.
 * Update lays them out again whenever the worldSize setting differs from the size last applied,
 * which currentLoaded records.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    public GameObject wallTop;
    public GameObject wallBottom;
    public GameObject wallLeft;
    public GameObject wallRight;

    public float currentLoaded;
    public float yHeight;
    public float wallWidth;
    public float wallHeight;

    // Start is called before the first frame update
    void Start()
    {
        // These values override anything set in the inspector.
        currentLoaded = 0;
        yHeight = -1;
        wallWidth = 3;
        wallHeight = 5;

        float worldSize = (float) SettingsScript.Instance.Vars["worldSize"];

        // The top and bottom walls run along x and the left and right walls along z, each
        // wallWidth thick.
        wallTop.transform.localScale = new Vector3(worldSize, wallHeight, wallWidth);
        wallBottom.transform.localScale = new Vector3(worldSize, wallHeight, wallWidth);
        wallLeft.transform.localScale = new Vector3(wallWidth, wallHeight, worldSize);
        wallRight.transform.localScale = new Vector3(wallWidth, wallHeight, worldSize);

        // Equals wallWidth / 2, because z was just set to wallWidth. Moving each centre out by
        // half the thickness puts its inner face on the arena edge. With worldSize 20 and a
        // unit-cube mesh, the top wall spans z 10 to 13.
        float wallGap = wallTop.transform.localScale.z / 2;

        wallTop.transform.position = new Vector3(0, yHeight, worldSize / 2 + wallGap);
        wallBottom.transform.position = new Vector3(0, yHeight, -worldSize / 2 - wallGap);
        wallLeft.transform.position = new Vector3(-worldSize / 2 - wallGap, yHeight, 0);
        wallRight.transform.position = new Vector3(worldSize / 2 + wallGap, yHeight, 0);

        currentLoaded = worldSize;
    }

    // Update is called once per frame
    void Update()
    {
        // A change to worldSize in Vars while this scene runs takes effect on the next frame.
        if (currentLoaded != (float) SettingsScript.Instance.Vars["worldSize"])
        {
            float worldSize = (float) SettingsScript.Instance.Vars["worldSize"];

            // The same layout as in Start.
            wallTop.transform.localScale = new Vector3(worldSize, wallHeight, wallWidth);
            wallBottom.transform.localScale = new Vector3(worldSize, wallHeight, wallWidth);
            wallLeft.transform.localScale = new Vector3(wallWidth, wallHeight, worldSize);
            wallRight.transform.localScale = new Vector3(wallWidth, wallHeight, worldSize);

            // wallWidth / 2 is the same offset as wallGap in Start.
            wallTop.transform.position = new Vector3(0, yHeight, worldSize / 2 + wallWidth / 2);
            wallBottom.transform.position = new Vector3(0, yHeight, -worldSize / 2 - wallWidth / 2);
            wallLeft.transform.position = new Vector3(-worldSize / 2 - wallWidth / 2, yHeight, 0);
            wallRight.transform.position = new Vector3(worldSize / 2 + wallWidth / 2, yHeight, 0);

            currentLoaded = worldSize;
        }
    }
}
