using UnityEngine;

/// <summary>
/// Draws a line from this object forward to the first thing it hits.
/// </summary>
public class LaserScript : MonoBehaviour
{
    LineRenderer lr;
    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lr.SetPosition(0, transform.position);

        RaycastHit h;

        if (Physics.Raycast(transform.position, transform.forward, out h))
        {
            if (h.collider)
            {
                lr.SetPosition(1, h.point);
            }
        }
        else
            lr.SetPosition(1, transform.position + transform.forward * 5000);
    }
}
