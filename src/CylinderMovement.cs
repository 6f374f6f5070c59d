/*
 * Pushes the rigidbody along z with a constant force each physics step.
 */
using UnityEngine;

public class CylinderMovement : MonoBehaviour
{
    public Rigidbody rb;

    public float forwardForce = -1500f;
  
    void FixedUpdate()
    { rb.AddForce(0, 0, forwardForce * Time.deltaTime);
    }
 
}
