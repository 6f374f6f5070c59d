/*
 * Counts scene loads and attempts in static fields, which survive scene reloads, and shows an ad
 * from Start once enough loads have passed. Endless and other scenes keep separate counters, and
 * showing an ad pauses the game through Pause.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdManager : MonoBehaviour
{
    static int levelLoadCount = 1;
    static public int attemptCount = 1;
    static public int endlessLoadCount = 1;

    public GameObject pauseMenuUI;
    public static bool GameIsPaused = false;
    public Text attempts;
    public Text attempts2;
    float elapsed;
    public bool adFlag;
    float goal = 30;
 
  
    void Update()
    {

    }
    void Start()
    {
        attempts.text = "Attempts: " + attemptCount;
        attempts2.text = "ATTEMPTS TAKEN: " + attemptCount;
        // The check runs before the increment below, so a counter reset to 0 by an ad becomes 1 on
        // that same load; Time.time counts seconds since the app started.
        if (levelLoadCount > 13 && levelLoadCount != 1 && Time.time > 35)
        {
            ShowAd();
        }
        if(endlessLoadCount > 8 && endlessLoadCount != 1 && Time.time > 35)
        {
            ShowAdEndless();
        }
        if(SceneManager.GetActiveScene().name == "Endless")
        {
            endlessLoadCount++;
            
        }
        else
        {
            levelLoadCount++;
        }

        attemptCount++;
    
      
        Debug.Log(attemptCount);

        
        
    }
    public void ShowAd()   
    {

        if (Advertisement.IsReady())
        {
            Pause();
            Advertisement.Show();
        }
        // The counter resets even when no ad was ready, so a missed ad waits for a full new count.
        levelLoadCount = 0;
    
        
    }
    public void ShowAdEndless()
    {
        if (Advertisement.IsReady())
        {
            Pause();
            Advertisement.Show();
        }
        endlessLoadCount = 0;
    }
    public void Pause()
    {
       
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

}
