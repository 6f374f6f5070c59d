/*
 * Loads the next scene in build order and sets AdManager.attemptCount to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        AdManager.attemptCount = 1;
    }
}
