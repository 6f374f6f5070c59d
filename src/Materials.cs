using UnityEngine;
using UnityEngine.SceneManagement;

public class Materials : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// The material argument is not applied; the call only logs.
    /// </summary>
    public void playerchangeColor(Material mat)
    {
        Debug.Log("PlayerMat has been changed");
    }
}
