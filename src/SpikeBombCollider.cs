/*
 * Ends the game when an object named "Player" enters this trigger.
 */
using UnityEngine;

public class SpikeBombCollider : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OnTriggerEnter(Collider col)
    {
        if (col.name == "Player")
        {
            Debug.Log("SPIKE BOMB COLLIDE");

            // The leading slash makes Find look only for a root-level object with that name.
            GameObject.Find("/Player").GetComponent<PlayerController>().playerLost();
        }
    }
}
