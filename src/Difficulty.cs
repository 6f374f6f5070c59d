/*
 * Tracks the run's score, difficulty level, highscore and medals, and refreshes their UI every
 * frame. Score only grows in the Endless scene while the restart screen is hidden. Each threshold
 * crossed raises the difficulty, which speeds score gain and calls PlayerMovement.setSpeed. Once
 * the restart screen shows, medals are awarded and the highscore is saved against the best
 * recorded at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Difficulty : MonoBehaviour
{
    public float score;
    public Text scoreText;
    public Text highScoreText;

    public Text scoreText2;
    public Text highScoreText2;
   
    public Text speedup;
    public GameObject RestartUI;
    public GameObject highscoreUI;

    public GameObject bronzeM;
    public GameObject silverM;
    public GameObject goldM;
    public GameObject flameM;
    public GameObject blueflameM;
    public GameObject pauseUI;

    int difficultyLevel = 1;
    int maxDifficultyLevel = 10;
    int scoreToNextLevel = 25;
    /// <summary>
    /// Captured once at Start, so saves made during the run do not move the medal or new-highscore
    /// thresholds.
    /// </summary>
    float startHighscore;

    void Start()
    {
        startHighscore = PlayerPrefs.GetFloat("Highscore");
    }

    void Update()
    {
        // At most one level-up happens per frame, even if the score has passed several thresholds.
        if (score >= scoreToNextLevel)
        {
            LevelUp();
        }
        // This writes the saved best but not startHighscore, so medals and the highscore banner
        // still compare with the value read at Start.
        if(pauseUI.active && score > PlayerPrefs.GetFloat("Highscore"))
        {
            PlayerPrefs.SetFloat("Highscore", score);
        }

        if (RestartUI.active == false)
        {
            if(SceneManager.GetActiveScene().name == "Endless")
            {
                // Gain is one point per second at level 1, two at level 2, and so on.
                score += Time.deltaTime * difficultyLevel;
            }
            
        }
        scoreText.text = ((int)score).ToString();
        scoreText2.text = "Scored: " + ((int)score).ToString();

        highScoreText.text = "Highscore: " + ((int)PlayerPrefs.GetFloat("Highscore")).ToString();
        highScoreText2.text = "Highscore: " + ((int)PlayerPrefs.GetFloat("Highscore")).ToString();

        if (RestartUI.active == true)
        {
            // Medal checks compare against the best this run started with, not one saved while
            // paused; a score of 120 after a best of 40 unlocks silver but not bronze.
            if (score >= 50 && score < 100 && startHighscore < 50  )
            {
                bronze();
            }

            if (score >= 100 && score < 150 && startHighscore < 100  )
            {
                silver();
            }

            if (score >= 150 && score < 250 && startHighscore < 150)
            {
                gold();
            }

            if (score >= 250 && score < 500 && startHighscore < 250)
            {
                flame();
            }

            if (score >= 500 && startHighscore < 500)
            {
                blueFlame();
            }


            // Runs every frame while the restart screen shows. The score must be positive, so a
            // first run with no saved best (GetFloat returns 0) and no points shows no banner.
            if (score > startHighscore && score> 0)
            {
                PlayerPrefs.SetFloat("Highscore", score);
                highscoreUI.active = true;
            }
            

        }
    }
    void FixedUpdate()
    {

    }
    void LevelUp()
    {
        // Targets go 25, 75, 225, 675, since each level-up triples the next one.
        scoreToNextLevel *= 3;
        difficultyLevel++;
        FindObjectOfType<PlayerMovement>().setSpeed();
        if (difficultyLevel > 1)
        {
            speedup.enabled = true;
        }
        speedup.text = "SPEED UP X" + (difficultyLevel);
    }
    public void bronze()
    { if (PlayerPrefs.GetInt("BronzeUnlocked") == 0)
        {
            bronzeM.active = true;
            PlayerPrefs.SetInt("BronzeUnlocked", 1);
        }
        
       
    }
    public void silver()
    {
        if (PlayerPrefs.GetInt("SilverUnlocked") == 0)
        {
            silverM.active = true;
            PlayerPrefs.SetInt("SilverUnlocked", 1);
        }
    
    }
    public void gold()
    {
        if (PlayerPrefs.GetInt("GoldUnlocked") == 0)
        {
            PlayerPrefs.SetInt("GoldUnlocked", 1);
            goldM.active = true;
        }
        
    }
    public void flame()
    {
        if(PlayerPrefs.GetInt("FlameUnlocked") == 0)
        {
            PlayerPrefs.SetInt("FlameUnlocked", 1);
            flameM.active = true;
        }
        
    }
    public void blueFlame()
    {
        if (PlayerPrefs.GetInt("BlueFlameUnlocked") == 0)
        {
            PlayerPrefs.SetInt("BlueFlameUnlocked", 1);
            blueflameM.active = true;
        }
        
    }
}
