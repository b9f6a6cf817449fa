using UnityEngine;

public class GroundScript : MonoBehaviour
{
    public float worldSize;
    public float groundRotSpeed;

    // Start is called before the first frame update
    void Start()
    {
        groundRotSpeed = (float)SettingsScript.Instance.Vars["groundRotSpeed"];
        worldSize = (float)SettingsScript.Instance.Vars["worldSize"];

        // 14.14 is 10 times the square root of 2, scaled so a worldSize of 20 keeps this size.
        transform.localScale = new Vector3(14.14f, 0.2f, 14.14f) * (worldSize/20);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * groundRotSpeed * Time.deltaTime);
    }
}
