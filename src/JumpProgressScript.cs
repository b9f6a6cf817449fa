/*
 * Draws the player's jump stock as stacked rings of four bars around the arena edges, with one
 * ring level for each possible jump. Start builds all maxNumJumps × 4 bars once. Each frame,
 * Update reads PlayerController and hides every bar. It then shows a full-length ring in
 * completeProgressMaterial for each stored jump. When the stock is not full, it also shows the
 * next ring in incompleteProgressMaterial, at a length that follows recharge progress.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class JumpProgressScript : MonoBehaviour
{
    public GameObject barBottom;
    public GameObject barTop;
    public GameObject barLeft;
    public GameObject barRight;
    public GameObject player;
    public GameObject progressBarPrefab;
    public Material completeProgressMaterial;
    public Material incompleteProgressMaterial;

    private GameObject[] progressBars;

    public int maxNumJumps;
    public float thickness = 0.2f;
    public float boardWidth = 3f;
    public float boardGap = 0.55f;
    public float sizeRatio = 0.6f;
    public float yHeightStart = 2f;
    public float worldSize;


    // Start is called before the first frame update
    void Start()
    {
        maxNumJumps = (int)(float)SettingsScript.Instance.Vars["playerMaxNumJumps"];
        worldSize = (float)SettingsScript.Instance.Vars["worldSize"];

        // Slot i * 4 + k holds bar k of level i: 0 and 1 are the bars at +z and -z, 2 and 3 the
        // bars at +x and -x.
        progressBars = new GameObject[maxNumJumps * 4];

        for (int i = 0; i < maxNumJumps; i++)
        {
            // Levels stack upward from yHeightStart in steps of boardGap: 2, 2.55, 3.1 with the
            // default values.
            float currentHeight = yHeightStart + (i * boardGap);
            // Bars sit at ±h/2, 1.5 units past the half-world on each side; worldSize 20 places
            // them at ±11.5.
            float h = worldSize + 3f;

            GameObject b0 = Instantiate(progressBarPrefab);

            b0.transform.position = new Vector3(0, currentHeight, h/2);
            // This length of 20 lasts only until the first Update, which rescales every bar.
            b0.transform.localScale = new Vector3(20, thickness, boardWidth);
            b0.name = "barBottom" + (i + 1);
            b0.transform.parent = transform;

            b0.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;

            progressBars[i * 4] = b0;


            GameObject b1 = Instantiate(progressBarPrefab);

            b1.transform.position = new Vector3(0, currentHeight, -h / 2);
            b1.transform.localScale = new Vector3(20, thickness, boardWidth);
            b1.name = "barTop" + (i + 1);
            b1.transform.parent = transform;

            b1.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;

            progressBars[(i * 4) + 1] = b1;


            GameObject b2 = Instantiate(progressBarPrefab);

            b2.transform.position = new Vector3(h / 2, currentHeight, 0);
            b2.transform.localScale = new Vector3(boardWidth, thickness, 20);
            b2.name = "barLeft" + (i + 1);
            b2.transform.parent = transform;

            b2.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;

            progressBars[(i * 4) + 2] = b2;


            GameObject b3 = Instantiate(progressBarPrefab);

            b3.transform.position = new Vector3(-h / 2, currentHeight, 0);
            b3.transform.localScale = new Vector3(boardWidth, thickness, 20);
            b3.name = "barRight" + (i + 1);
            b3.transform.parent = transform;

            b3.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;


            progressBars[(i * 4) + 3] = b3;

        }

    }

    // Update is called once per frame
    void Update()
    {
        // Every bar is first shrunk to zero scale, so only the bars rescaled below stay visible
        // this frame.
        for (int j = 0; j < maxNumJumps * 4; j++)
        {   
            progressBars[j].transform.localScale = new Vector3(0, 0, 0);
        }

        // Share of the recharge done: 0 just after a jump, rising to 1 once currJumpDelay
        // reaches 0. A jumpDelay of 0 gives a division by zero.
        float rechargeProgress = (player.GetComponent<PlayerController>().jumpDelay - player.GetComponent<PlayerController>().currJumpDelay) / player.GetComponent<PlayerController>().jumpDelay;

        int i = 0;
        // Runs once per stored jump; afterwards i equals currNumJumps, which is the index of the
        // next level, the one still charging.
        for (i = 0; i < player.GetComponent<PlayerController>().currNumJumps; i++)
        {
            // A full bar is a quarter of the world size long, 5 for worldSize 20.
            float ratio = worldSize / 4;
            progressBars[(i * 4) + 0].transform.localScale = new Vector3(ratio, thickness, boardWidth);
            progressBars[(i * 4) + 1].transform.localScale = new Vector3(ratio, thickness, boardWidth);
            progressBars[(i * 4) + 2].transform.localScale = new Vector3(boardWidth, thickness, ratio);
            progressBars[(i * 4) + 3].transform.localScale = new Vector3(boardWidth, thickness, ratio);

            // The material is set on every full bar each frame, so a level that finishes charging
            // changes from the incomplete to the complete material.
            progressBars[(i * 4) + 0].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[(i * 4) + 1].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[(i * 4) + 2].GetComponent<MeshRenderer>().material = completeProgressMaterial;
            progressBars[(i * 4) + 3].GetComponent<MeshRenderer>().material = completeProgressMaterial;
        }


        // With every jump stored there is no charging level, and slot i * 4 would lie past the end
        // of the array.
        if (player.GetComponent<PlayerController>().currNumJumps != maxNumJumps)
        {
            // Equal delays mean the recharge has not moved yet, so the charging level stays
            // hidden.
            if (player.GetComponent<PlayerController>().currJumpDelay == player.GetComponent<PlayerController>().jumpDelay)
            {
                progressBars[(i * 4) + 0].transform.localScale = new Vector3(0, 0, 0);
                progressBars[(i * 4) + 1].transform.localScale = new Vector3(0, 0, 0);
                progressBars[(i * 4) + 2].transform.localScale = new Vector3(0, 0, 0);
                progressBars[(i * 4) + 3].transform.localScale = new Vector3(0, 0, 0);
                

            }
            else
            {
                float ratio = worldSize / 4;
                // Length follows rechargeProgress: jumpDelay 2 and currJumpDelay 0.5 give 0.75, so
                // with worldSize 20 each bar is 3.75 long.
                progressBars[(i * 4) + 0].transform.localScale = new Vector3(ratio * rechargeProgress, thickness, boardWidth);
                progressBars[(i * 4) + 1].transform.localScale = new Vector3(ratio* rechargeProgress, thickness, boardWidth);
                progressBars[(i * 4) + 2].transform.localScale = new Vector3(boardWidth, thickness, ratio * rechargeProgress);
                progressBars[(i * 4) + 3].transform.localScale = new Vector3(boardWidth, thickness, ratio * rechargeProgress);



                // The charging level gets the incomplete material to set it apart from full
                // levels.
                progressBars[(i * 4) + 0].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[(i * 4) + 1].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[(i * 4) + 2].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
                progressBars[(i * 4) + 3].GetComponent<MeshRenderer>().material = incompleteProgressMaterial;
            }
        }
    }
}
