/*
 * Reports whether this sensor trigger overlaps any object tagged "Crushable", for PlayerController
 * to test in opposite pairs. LateUpdate holds the sensor at its starting rotation and offset from
 * the parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSensorScript : MonoBehaviour
{
    public bool hit;
    private List<GameObject> currentCollisions = new List<GameObject>();

    private Quaternion iniRot;
    private Vector3 iniPos;

    // Start is called before the first frame update
    void Start()
    {
        iniRot = transform.rotation;
        // LateUpdate adds the local offset in world axes, so each sensor keeps a fixed world
        // direction whichever way the player faces.
        iniPos = transform.localPosition;
    }

    void LateUpdate()
    {
        transform.rotation = iniRot;
        transform.position = transform.parent.position + iniPos;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Crushable")
        {
            // The list counts the overlapping objects, so hit stays true until every crushable
            // object has left.
            currentCollisions.Add(col.gameObject);
            hit = currentCollisions.Count > 0;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Crushable")
        {
            currentCollisions.Remove(col.gameObject);
            hit = currentCollisions.Count > 0;
        }
    }
}
