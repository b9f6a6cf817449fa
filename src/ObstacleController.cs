using UnityEngine;

/// <summary>
/// Moves one obstacle straight across the arena from one edge to the opposite one, and removes it
/// once it leaves.
/// </summary>
public class ObstacleController : MonoBehaviour
{
    public float moveSpeed;

    public int mode; // 0 - spawn vertical bar top to bottom, 1 - spawn horizontal right to left, 2 - spawn ver bottom to top, 3 -hor left to right

    // Start is called before the first frame update
    void Start()
    {
        float h = 0.9f;

        Debug.Log(mode);
        switch (mode)
        {
            case 0:
                transform.position = new Vector3(0, h, -10);
                break;
            case 1:
                // Turns the obstacle so its forward points across the arena away from the edge it
                // starts on.
                transform.Rotate(0, -90f, 0);
                transform.position = new Vector3(10, h, 0);
                break;
            case 2:
                transform.Rotate(0, -180f, 0);
                transform.position = new Vector3(0, h, 10);
                break;
            case 3:
                transform.Rotate(0, 90f, 0);
                transform.position = new Vector3(-10, h, 0);
                break;
        }

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 before = transform.position;
        // Translate moves along local forward, so the rotation set in Start decides the direction.
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);


        // Tests the position from before the move, so an obstacle starting exactly on an edge at
        // 10 is not removed on its first frame.
        if (before.x > 10 || before.x < -10 || before.z > 10 || before.z < -10)
        {
            Destroy(gameObject);
        }

    }
}
