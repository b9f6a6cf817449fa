/*
 * Drives the player each frame through a CharacterController, using tuning values that Start reads
 * from the shared SettingsScript table. Update first checks for loss: opposite sensors both
 * touching crushable objects, or the player falling below y -8. It then handles the scene keys, an
 * F-key teleport shown ahead of time by a hover cube, and forward movement with gravity and a
 * limited jump count that recharges. Loss always goes through playerLost, which the spike bomb
 * trigger also calls. Start needs SettingsScript.Instance to already exist with every key it
 * reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{   
    public float moveSpeed;
    public float jumpForce;
    public float teleDistance;
    public float scrollScale;
    public float jumpDelay;
    public float currJumpDelay;
    public int maxNumJumps;
    public int currNumJumps;
    private int top;
    private int bottom;
    private int left;
    private int right;

    public CharacterController controller;

    // 1 = ok
    // 2 = grounded
    public int status = 1;

    private List<GameObject> currentCollisions = new List<GameObject>();

    private Vector3 moveDirection;
    public float gravityScale;
    
    public GameObject sensorPosX;
    public GameObject sensorNegX;
    public GameObject sensorPosZ;
    public GameObject sensorNegZ;

    public GameObject orbHolder;
    public GameObject hoverCube;

    public GameObject camera;

    public float scroll;
    public bool enableTele;
    public bool enableScroll;

    public GameObject scoreController;

    public bool crabWalk = true;

    // Start is called before the first frame update
    void Start()
    {
        crabWalk = true;
        // The stored value is unboxed as float and then cut to int, so this key must hold a boxed
        // float; unboxing a boxed float straight to int would throw.
        maxNumJumps = (int) (float) SettingsScript.Instance.Vars["playerMaxNumJumps"];
        moveSpeed = (float) SettingsScript.Instance.Vars["playerMoveSpeed"];
        jumpForce = (float) SettingsScript.Instance.Vars["playerJumpSpeed"];
        teleDistance = (float) SettingsScript.Instance.Vars["playerTeleportDistance"];
        scrollScale = (float) SettingsScript.Instance.Vars["playerTeleportScrollScale"];
        enableTele = (bool) SettingsScript.Instance.Vars["playerTeleport"];
        enableScroll = (bool) SettingsScript.Instance.Vars["playerTeleportScroll"];

        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if ((bool) SettingsScript.Instance.Vars["collisionsToggle"])
        {
            // The player counts as crushed only when being pressed from both sides on one axis at
            // once; a single touching sensor never ends the game. Both axes can call playerLost in
            // the same frame.
            if (sensorPosX.GetComponent<PlayerSensorScript>().hit && sensorNegX.GetComponent<PlayerSensorScript>().hit)
            {
                Debug.LogFormat("LOSE COLLISION");
                playerLost();
            }
            if (sensorPosZ.GetComponent<PlayerSensorScript>().hit && sensorNegZ.GetComponent<PlayerSensorScript>().hit)
            {
                Debug.LogFormat("LOSE COLLISION");
                playerLost();
            }
        }

        if(transform.position.y < -8)
        {
            playerLost();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("sss");
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            // The sideways scroll offset resets on each new press, so it does not carry over from
            // the last teleport.
            scroll = 0;
        }

        // While F is held, the cube previews the landing point: teleDistance ahead plus scroll *
        // scrollScale to the right. For example, teleDistance 5, scroll 0.2 and scrollScale 10 put
        // it 5 ahead and 2 to the right.
        if ((Input.GetKey(KeyCode.F)) && enableTele == true)
        {
            if (enableScroll == true)
            {
                scroll += Input.GetAxis("Mouse ScrollWheel");
            }
            hoverCube.transform.position = transform.position + (transform.forward * teleDistance + transform.right * scroll * scrollScale);
            hoverCube.GetComponent<MeshRenderer>().enabled = true;
            hoverCube.transform.rotation = Random.rotation;
        }
        else
        {
            hoverCube.GetComponent<MeshRenderer>().enabled = false;
        }
        if (Input.GetKeyUp(KeyCode.F) && enableTele == true)
        {
            Debug.Log("dash");

            Debug.Log(transform.position);

            // An enabled CharacterController can overwrite a transform position set directly, so
            // it is switched off around the jump and back on afterwards so that Move works again.
            controller.enabled = false;
            // Uses the same offset formula as the preview cube, so the player lands where the cube
            // was shown.
            controller.transform.position = controller.transform.position + (transform.forward * teleDistance + transform.right * scroll * scrollScale);
            controller.enabled = true;
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            SceneManager.LoadScene("menu");
        }

        // Jumps recharge only while status is 2 (grounded). The delay counts down first, then one
        // jump is added and the delay restarts. With jumpDelay 0.5 and 1 of 3 jumps left, the
        // player has 2 after 0.5 s and 3 after 1 s. While status is 1 (after a jump) neither
        // branch runs.
        if (currJumpDelay > 0 && status != 1)
        {
            currJumpDelay -= Time.deltaTime;
        }
        else if (status == 2 && currNumJumps < maxNumJumps)
        {
            currNumJumps++;
            currJumpDelay = jumpDelay;
        }

        // Store the Y
        float yStore = moveDirection.y;

        // Lateral movement
        moveDirection = (transform.forward) * Input.GetAxis("Vertical");

        // Direction * Speed
        moveDirection = moveDirection.normalized * moveSpeed;

        // Restore the Y
        moveDirection.y = yStore;

        // On the first grounded frame after a jump, status becomes 2 and the delay restarts, so
        // landing does not give a jump back at once. The vertical speed is zeroed so gravity does
        // not build up while standing.
        if (controller.isGrounded)
        {
            if (status == 1)
            {
                status = 2;
                currJumpDelay = jumpDelay;
            }
            
            moveDirection.y = 0f;
            // A jump needs a stored jump. Setting status to 1 stops recharging until the next
            // landing.
            if (Input.GetButtonDown("Jump") && currNumJumps > 0)
            {
                status = 1;
                currNumJumps--;
                currJumpDelay = jumpDelay;
                moveDirection.y = jumpForce;
            }
        }

        // Gravity is scaled by a fixed factor of 13. With Physics.gravity.y at -9.81, about 127.5
        // units/s of downward speed is added each second.
        moveDirection.y = moveDirection.y + (Physics.gravity.y * 13f * Time.deltaTime);

        // moveDirection is a velocity, so multiplying by deltaTime gives this frame's movement.
        controller.Move(moveDirection * Time.deltaTime);

        if (transform.position.y < -20)
        {
            // Puts the player back at 20 units above the arena centre.
            transform.position = new Vector3(0, 20, 0);
        }
    }

    public void playerLost()
    {
        // Stores rawScore under "finalScore" before freezing, so the value outlives this scene. A
        // time scale of 0 makes deltaTime 0, which halts every movement here that is based on
        // deltaTime.
        SettingsScript.Instance.Vars["finalScore"] = scoreController.GetComponent<ScoreController>().rawScore;
        Time.timeScale = 0;
        StartCoroutine(camera.GetComponent<CameraController>().PauseCamera());
    }
}
