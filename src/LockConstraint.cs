using UnityEngine;

public class LockConstraint : MonoBehaviour
{
    public Rigidbody rb;
    private float originalY;
    private float originalRotation;
    // Start is called before the first frame update
    void Start()
    {
        // Captures the resting height and z rotation angle so FixedUpdate can restore them on
        // the track.
        originalY = rb.position.y;
        originalRotation = rb.rotation.eulerAngles.z;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     void FixedUpdate() 
    {
        Vector3 v = transform.position;
        Quaternion r = transform.rotation;
        float posx = rb.position.x;

        // Outside the band from -7.8 to 7.6 all constraints are released so the cube can fall off
        // the edge.
        if((posx > 7.6 && posx > -7.8) || posx < -7.8)
        {
            rb.constraints = RigidbodyConstraints.None;
            Debug.Log("here");
        }
        // Inside the band the height and tilt are forced back and locked every physics step.
        if(posx < 7.6 && posx > -7.8)
        {
            v.y = originalY;
            r.eulerAngles = new Vector3(r.eulerAngles.x, r.eulerAngles.y, originalRotation);
            rb.transform.position = v;
            rb.transform.rotation = r;
            rb.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
        }
    }
}
