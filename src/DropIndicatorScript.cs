/*
 * Marks where a falling boulder will land with two crossed cylinders that grow in height, and
 * removes itself once that boulder's y reaches 0.
 */
using UnityEngine;

public class DropIndicatorScript : MonoBehaviour
{
    public GameObject cylinderZ;
    public GameObject cylinderX;
    public GameObject boulder;

    public float startScale;
    public float endScale = 5.0f;

    public float intervalTime;
    // Start is called before the first frame update
    void Start()
    {
        endScale = 5.0f;

        float x1 = 0.5f, h = 3f;

        cylinderX.transform.localScale = new Vector3(x1, 0f, h);

        cylinderZ.transform.localScale = new Vector3(x1, 0f, h);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame closes a deltaTime share of the gap to endScale, so growth slows as it nears
        // 5; at 60 fps the first step is 5/60, about 0.083.
        cylinderX.transform.localScale += new Vector3(0, (endScale - cylinderX.transform.localScale.y) * Time.deltaTime, 0);
        cylinderZ.transform.localScale += new Vector3(0, (endScale - cylinderZ.transform.localScale.y) * Time.deltaTime, 0);

        if(boulder.transform.position.y <= 0)
        {
            Destroy(gameObject);
        }
    }
}
