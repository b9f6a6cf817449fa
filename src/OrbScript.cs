using UnityEngine;

public class OrbScript : MonoBehaviour
{
    public GameObject scoreController;
    public float radius;

    // Start is called before the first frame update
    void Start()
    {
        radius = (float)SettingsScript.Instance.Vars["orbScoreRadius"];
        transform.localScale = new Vector3(radius, radius, radius);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Scores only for the collider named "Player", so other triggers pass through, and each orb
    /// scores once since it is destroyed.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.name == "Player")
        {
            // Adds to the ScoreController the player refers to, not to this orb's own
            // scoreController field.
            col.gameObject.GetComponent<PlayerController>().scoreController.GetComponent<ScoreController>().rawScore++;
            Destroy(gameObject);
        }

    }
}
