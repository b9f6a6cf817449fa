/*
 * Places an obstacle below the floor on one of four arena sides chosen by mode and turns it
 * inward. Each frame it moves forward, and up at half that speed, and is destroyed after leaving
 * the square from -10 to 10 on x and z.
 */
using UnityEngine;

public class RisingObstacleScript : MonoBehaviour
{
    public float moveSpeed;

    // 0 = south
    // 1 = east
    // 2 = north
    // 3 = west
    public int mode;

    // Start is called before the first frame update
    void Start()
    {
        float offset = -9;

        Debug.Log(mode);

        // Example: mode 1 turns -90 degrees around y at (10, -9, 0), so its forward points toward
        // -x, across the arena. Any other mode value leaves the prefab's position.
        switch (mode)
        {
            case 0:
                transform.position = new Vector3(0f, offset, -10);
                break;
            case 1:
                transform.Rotate(0f, -90f, 0f);
                transform.position = new Vector3(10, offset, 0f);
                break;
            case 2:
                transform.Rotate(0f, -180f, 0f);
                transform.position = new Vector3(0f, offset, 10);
                break;
            case 3:
                transform.Rotate(0f, 90f, 0f);
                transform.position = new Vector3(-10, offset, 0f);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = transform.position;

        // Translate moves in local space by default, so forward is the inward direction set in
        // Start. Up stays world up because the only rotation is around y.
        transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        transform.Translate(Vector3.up * Time.deltaTime * moveSpeed / 2);

        // The test uses the position from before this frame's move. Start positions sit exactly on
        // ±10, which does not pass the test, so the obstacle survives its first frame.
        if (pos.x > 10 || pos.x < -10 || pos.z > 10 || pos.z < -10)
            Object.Destroy(this.gameObject);
    }
}
