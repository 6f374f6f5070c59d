/*
 * Swaps the renderer material of the assigned Player object for the one passed in, then logs the
 * change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Materials : MonoBehaviour
{
    public GameObject Player;
    public void playerchangeColor(Material mat)
    {
        Player.GetComponent<Renderer>().material = mat;
        Debug.Log("PlayerMat has been changed");
    }
}
