/*
 * Pushes the player along +z every physics step and steers it sideways from the A and D keys or
 * from touches on either half of the screen; each steer also adds spin. Start lowers forward force
 * and adds drag in a fixed set of level scenes. When the player drops below y -1.7 or passes x 12,
 * GameManager.Restart is called. setSpeed raises forward force by 75 per call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public float forwardForce = 2200f;
    public float sideWaysForce = 50f;

    void Start()
    {
        // These seven levels get drag and angular drag of 0.5 and forward force 2100 in place of
        // the Inspector values.
        if(SceneManager.GetActiveScene().name == "Level 20" || SceneManager.GetActiveScene().name == "Level 22" || SceneManager.GetActiveScene().name == "Level 23" || SceneManager.GetActiveScene().name == "Level 26" || SceneManager.GetActiveScene().name == "Level 27" || SceneManager.GetActiveScene().name == "Level 28" || SceneManager.GetActiveScene().name == "Level 30")
        {
            rb.angularDrag = 0.5f;
            rb.drag = 0.5f;
            forwardForce = 2100f;
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so with a 0.02 step the
        // default 2200 adds a force of 44 each step.
        rb.AddForce(0, 0, forwardForce * Time.deltaTime);

        //apply left and right forces
        if(Input.GetKey("d"))
        {
            
            rb.AddForce(sideWaysForce * Time.deltaTime, 0 , 0 ,ForceMode.VelocityChange);
            // The spin is skipped when the Rigidbody is tagged particle; touch steering has no
            // such check and spins by 90 instead of 10.
            if(rb.tag != "particle")
                rb.AddTorque(transform.up * 10f, ForceMode.VelocityChange);
        }
        if(Input.GetKey("a"))
        {
            
            rb.AddForce(-sideWaysForce * Time.deltaTime, 0 , 0 ,ForceMode.VelocityChange);
            if(rb.tag != "particle")
                rb.AddTorque(transform.up * 10f, ForceMode.VelocityChange);
        }

        foreach (Touch touch in Input.touches)
        {
            // Each active touch adds its own push, so two fingers on one side double it. A touch
            // exactly on the centre line matches neither branch.
            if(touch.position.x < Screen.width / 2)
            {
                if(SceneManager.GetActiveScene().name != "Collection")
                {
                    rb.AddForce(-sideWaysForce * Time.deltaTime, 0 , 0 ,ForceMode.VelocityChange);                    
                    rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
                }
            }
            else if(touch.position.x > Screen.width / 2)
            {
                if(SceneManager.GetActiveScene().name != "Collection")
                {
                    rb.AddForce(sideWaysForce * Time.deltaTime, 0 , 0 ,ForceMode.VelocityChange);
                    rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
                }
            }
        }
        //restart if player goes off the screen
        if(rb.position.y < -1.7f || rb.position.x > 12)
        {
            // This check repeats every physics step while the player stays out of bounds.
            FindObjectOfType<GameManager>().Restart();
        }
        
    }

    public void setSpeed()
    {
        // Each call adds 75; for example, the default 2200 becomes 2350 after two calls.
        forwardForce = forwardForce + 75;
    }

}
