/*
 * Button handlers that load the next scene by build index or reload the current one, each
 * resetting the shared attempt counter to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;   
using UnityEngine.UI;        

public class LevelComplete : MonoBehaviour
{
    public void LoadNextLevel()
    {
        AdManager.attemptCount = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Unlike LoadNextLevel, this leaves Time.timeScale as it is.
    /// </summary>
    public void start()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        AdManager.attemptCount = 1;
    }

    public void Redo()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        AdManager.attemptCount = 1;
        Time.timeScale = 1f;
    }
}
