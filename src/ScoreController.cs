/*
 * Places four score labels just outside the arena edges. In Update it either counts time as the
 * score (scoreMode 0) or keeps orbHolder filled with randomly placed orbs and shows rawScore
 * (scoreMode 1). PlayerController.playerLost reads rawScore as the final score.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// This script handles score tracking and displaying
public class ScoreController : MonoBehaviour
{
    public GameObject topText;
    public GameObject bottomText;
    public GameObject leftText;
    public GameObject rightText;
    public GameObject backboard;

    public GameObject scoreOrb;
    public GameObject orbHolder;

    public GameObject player;

    public TextMeshProUGUI scoreGUI;

    // How much to raise the text such that it's level with player character
    public float yHeight = -1.5f;

    // score
    public float rawScore;
    public float gap;

    public float scoreMode;
    public float numOrbs;
    public float worldSize;

    // Start is called before the first frame update
    void Start()
    {
        // Example: a backboard with z scale 2 gives 2 * 1.5 + 3 = 6, so with worldSize 20 the
        // bottom label sits at z = -16.
        gap = (backboard.transform.localScale.z * 1.5f) + 3;

        worldSize = (float) SettingsScript.Instance.Vars["worldSize"];
        // scoreMode and numOrbs are unboxed as int and then stored in float fields, so these keys
        // must hold boxed ints.
        scoreMode = (int) SettingsScript.Instance.Vars["scoreMode"];
        numOrbs = (int) SettingsScript.Instance.Vars["numOrbs"];

        bottomText.transform.position = new Vector3(0, yHeight, -worldSize / 2 - gap);
        topText.transform.position = new Vector3(0, yHeight, worldSize / 2 + gap);
        leftText.transform.position = new Vector3(-worldSize / 2 - gap, yHeight, 0);
        rightText.transform.position = new Vector3(worldSize / 2 + gap, yHeight, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (scoreMode == 0)
        {
            // timer
            if(rawScore > 0 || player.transform.position.y <= 1.5)
            {
                rawScore += Time.deltaTime;
            }

            // "F2" shows two decimals; for example, 12.3456 becomes "12.35".
            topText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString("F2");
            scoreGUI.text = rawScore.ToString("F2");
        }
        else if (scoreMode == 1)
        {
            // orb count
            while(orbHolder.transform.childCount < numOrbs)
            {
                // spawn an orb

                GameObject spawnedOrb = GameObject.Instantiate(scoreOrb);

                // Example: worldSize 50 gives a zone of 40, so orbs get x and z in [-20, 20] at
                // height 0.5.
                float zone = worldSize * 0.8f;

                spawnedOrb.transform.position = new Vector3(Random.Range(-zone / 2, zone / 2), 0.5f, Random.Range(-zone / 2, zone / 2));
                // Parenting under orbHolder is what raises childCount; without it the while loop
                // would never end.
                spawnedOrb.transform.parent = orbHolder.transform;
            }


            topText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            bottomText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            leftText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            rightText.GetComponent<TextMeshPro>().text = rawScore.ToString();
            scoreGUI.text = rawScore.ToString();
        }
    }
}
