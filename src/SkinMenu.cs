/*
 * Loads the Collection scene when skinMenu is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkinMenu : MonoBehaviour
{
    public void skinMenu()
    {
        SceneManager.LoadScene("Collection");
    }
}
