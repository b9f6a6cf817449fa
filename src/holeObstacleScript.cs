/*
 * A wall with a gap that starts on one edge of a square arena and slides across it. Start sizes
 * two cubes so that a holeSize gap sits at a random point between them, then turns and places the
 * wall on the edge chosen by mode. Update moves it forward and upward in its own frame and removes
 * it once it leaves the arena.
 */
using UnityEngine;

public class holeObstacleScript : MonoBehaviour
{
    public float moveSpeed;
    public float riseSpeed;
     public int maxSize = 20;
    public GameObject startCube;
    public GameObject endCube;
    public int mode;
    public float holeSize;
    public int startPoint;
    public float worldSize;
    public float thickness;
    public float height;

    // Start is called before the first frame update
    void Start()
    {
        holeSize = (float)SettingsScript.Instance.Vars["basicWallsHoleSize"];
        worldSize = (float)SettingsScript.Instance.Vars["worldSize"];
        thickness = (float)SettingsScript.Instance.Vars["basicWallsWidth"];
        height = (float)SettingsScript.Instance.Vars["basicWallsHeight"];
        moveSpeed = (float)SettingsScript.Instance.Vars["basicWallsMoveSpeed"];
        riseSpeed = (float)SettingsScript.Instance.Vars["basicWallsRiseSpeed"];

        float y = 0.9f;

        // Picks the width of the left wall segment so the hole fits inside the arena; e.g.
        // worldSize 20 and holeSize 3.5 give a start point from 1 to 14, since the upper bound 15
        // is exclusive.
        startPoint = Random.Range(1,(int)Mathf.Floor(worldSize-1-Mathf.Ceil(holeSize)));
        
        startCube.transform.localScale = new Vector3(startPoint,height,thickness);
        // The first cube reaches inward from the +x edge by startPoint, so its centre sits half
        // its width in; e.g. worldSize 20 and startPoint 6 put it at x 7.
        startCube.transform.position = new Vector3((worldSize/2) - (startPoint/2f),0,0);

        // The second cube fills what remains, worldSize minus startPoint minus holeSize, and is
        // centred from the -x edge, leaving the gap between the two.
        endCube.transform.localScale = new Vector3(worldSize-startPoint-holeSize,height,thickness);
        endCube.transform.position = new Vector3(((-worldSize/2) + ((worldSize - startPoint - holeSize)/2)),0,0);

        // Each mode puts the wall on a different arena edge and turns it to face across the arena;
        // any other value leaves it unrotated where it was.
        switch (mode)
        {
            case 0:
                transform.position = new Vector3(0.0f,y,(-worldSize/2));
                break;
            case 1:
                transform.Rotate(0,-90,0);
                transform.position = new Vector3((worldSize/2),y,0.0f);
                break;
            case 2:
                transform.Rotate(0,-180,0);
                transform.position = new Vector3(0.0f,y,(worldSize/2));
                break;
            case 3:
                transform.Rotate(0,90,0);
                transform.position = new Vector3((-worldSize/2),y,0.0f);
                break;
            default:
                break;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 startPos = transform.position;
        // Translate uses local axes, so after the rotation each wall moves toward the opposite
        // edge.
        transform.Translate(Vector3.forward * UnityEngine.Time.deltaTime * moveSpeed);
        transform.Translate(Vector3.up * UnityEngine.Time.deltaTime * riseSpeed);
        // The check uses the position from before this frame's move, so removal comes one frame
        // after the wall crosses the edge.
        if(startPos.x > (worldSize/2) || startPos.x < (-worldSize/2) || startPos.z > (worldSize/2) || startPos.z < (-worldSize/2) )
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
