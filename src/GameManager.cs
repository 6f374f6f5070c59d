/*
 * Handles level completion, progress unlocking and scene restarts. Completing a level saves
 * progress, shows the completion screen and slows time, then freezes it after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    bool gameHasEnded = false;
    public GameObject completeLevelUI;
    public GameObject pauseMenuUI;
    public GameObject restartUi;
    public float restartDelay = 0.5f;
    public string nextLevel = "Level 2";
    public int levelToUnlock = 2;
    public float EndDelay = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        if (pauseMenuUI.active == false)
        {
            Time.timeScale = 1f;
        }
    }

    public void CompleteLevel()
    {
        Debug.Log("Level Won");
       // levelReached only ever rises, so replaying an earlier level keeps later levels unlocked.
       if(levelToUnlock > PlayerPrefs.GetInt(("levelReached")))
        {
            PlayerPrefs.SetInt("levelReached", levelToUnlock);
        }
        completeLevelUI.SetActive(true);
        pauseMenuUI.SetActive(false);
        Time.timeScale = .35f;
        // Invoke runs on scaled time, so at 0.35 speed the 1.5 second default takes about 4.3 real
        // seconds before Freeze stops time.
        Invoke("Freeze", EndDelay);
        
        
        
    }
    public void Freeze()
    {
        Time.timeScale = 0f;
    }
 
    public void EndGame()
    {
        if (gameHasEnded == false)
        {

            gameHasEnded = true;
            Debug.Log("end of game");

            
    }
    }
    public void Restart()
    {
       
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        restartUi.SetActive(true);

    }
}
