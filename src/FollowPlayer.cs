using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;
   public Vector3 offset;

    // Update is called once per frame
    void Update()
    {
        // Runs in Update, so the camera keeps the fixed offset every rendered frame.
        transform.position = player.position + offset;
    }
}
