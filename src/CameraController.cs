/*
 * Third-person orbit camera: mouse X turns the target itself, mouse Y tilts a pivot child within
 * the view-angle limits, and the camera sits at a fixed offset turned by the target's heading and
 * a 70° tilt, aimed at the pivot. mode selects the behaviour: 0 follows, 1 freezes, 2 narrows the
 * field of view each frame. PauseCamera runs the lose sequence through modes 1 and 2 and then asks
 * LevelLoader for the lose screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;

    public float rotateSpeed;
    public Transform pivot;
    public GameObject LevelLoader;

    public float maxViewAngle;
    public float minViewAngle;
    public int validOpening;

    public bool invertY;

    public int mode;
    // Start is called before the first frame update
    void Start()
    {
        mode = 0;

        offset = new Vector3(0, 20, 24);
        pivot.transform.position = target.transform.position;
        // Parenting keeps the pivot on the target as it moves and turns.
        pivot.transform.parent = target.transform;

        Cursor.lockState = CursorLockMode.Locked;

        Cursor.visible = false;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        float horizontal = Input.GetAxis("Mouse X") * rotateSpeed;

        float vertical = Input.GetAxis("Mouse Y") * rotateSpeed;

        if (invertY)
        {
            pivot.Rotate(vertical, 0, 0);
        }
        else
            pivot.Rotate(-vertical, 0, 0);

        if (pivot.rotation.eulerAngles.x > maxViewAngle)
            if (pivot.rotation.eulerAngles.x < 180f)
            {
                pivot.rotation = Quaternion.Euler(maxViewAngle, 0, 0);
            }

        // eulerAngles.x lies in [0, 360), so readings above 180 are upward tilts; with
        // minViewAngle 30, anything from 180 to 330 snaps to 330, which is 30° up.
        if (pivot.rotation.eulerAngles.x > 180f)
            if (pivot.rotation.eulerAngles.x < 360f - minViewAngle)
            {
                pivot.rotation = Quaternion.Euler(360f - minViewAngle, 0, 0);
            }

        if (mode == 0)
        {
            float yTargetRotVal = target.eulerAngles.y;
            Quaternion xz = Quaternion.Euler(70, yTargetRotVal, 0);

            target.Rotate(0, horizontal, 0);

            // Offset (0, 20, 24) tilted 70° becomes about (0, -15.7, 27), so subtracting it places
            // the camera about 15.7 above and 27 behind the target before heading.
            transform.position = target.position - (xz * offset);

            if (transform.position.y < target.position.y)
            {
                transform.position = new Vector3(transform.position.x, target.position.y - 0.5f, transform.position.z);
            }
            transform.LookAt(pivot);
        }

        if (mode == 2)
        {
            // Uses unscaled time so the zoom still runs while Time.timeScale is 0: 0.2 per 1/60 s,
            // or 12 degrees per second.
            GetComponent<Camera>().fieldOfView -= 0.2f * Time.unscaledDeltaTime * 60;
        }
    }




    public IEnumerator PauseCamera()
    {
        // Only starts from follow mode, so repeat calls during the sequence do nothing.
        if (mode != 0)
        {
            yield break;
        }
        mode = 1;
        Debug.Log("Pre yeild");
        
        GetComponent<Camera>().fieldOfView += 10;



        // Real-time waits keep the sequence running if time is paused; the lose scene loads 1.5 s
        // after the call.
        yield return new WaitForSecondsRealtime(0.5f);
        StartCoroutine(ZoomIn());


        yield return new WaitForSecondsRealtime(1f);

        LevelLoader.GetComponent<LevelLoader>().LoadLevel("loseScreen");
    }


    public IEnumerator ZoomIn()
    {
        mode = 2; 

        yield return null;
    }
}
