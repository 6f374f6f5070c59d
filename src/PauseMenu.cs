/*
 * Pauses by showing pauseMenuUI and setting Time.timeScale to 0, and resumes by hiding it and
 * restoring 1; the static GameIsPaused flag mirrors that state for other code. Each navigation
 * method resets both the scale and the flag before it loads a scene or quits. Time.timeScale
 * persists across scene loads, so skipping that reset would leave the next scene frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;
    public GameObject pauseMenuUI;

    void Update()
    {
        // Both inputs are checked each frame; if both fire in the same frame, Pause runs second
        // and wins.
        if (Input.GetButtonDown("ResumeButton"))
        {
            Resume();
        }
        if (Input.GetButtonDown("PauseButton"))
        {
            Pause();
        }


    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void goToMenu()
    {
        GameIsPaused = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene("main2");
    }

    public void quitter()
    {
        Debug.Log("Quit");
        Time.timeScale = 1f;
        GameIsPaused = false;
        Application.Quit();
    }

    public void goToLevelSelect()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("Level Select1");
    }

    public void endless()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("Endless");
    }

    public void collection()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("Collection");
    }
}
