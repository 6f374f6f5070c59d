/*
 * Drives a selection screen. On Start it reads saved progress from PlayerPrefs, switches off level
 * buttons past the furthest level reached, and unlocks skin buttons by level and high-score
 * thresholds. The public methods ending in Text each take no arguments. Each one stores a skin
 * index and a crown index in PlayerPrefs, leaves one medalTexts entry visible, and spins the
 * Rigidbody. Start and these methods share one index scheme: skin k in ActiveSkinIndex pairs with
 * medalTexts[k - 1], and skin 0 pairs with medalTexts[12], so the arrays must keep that order.
 * Select loads a named scene and resets the ad attempt counter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour
{
    /// <summary>
    /// Button i opens level i + 1. Start only turns off buttons past levelReached and never turns
    /// any on, so the others keep whatever interactable state the scene gives them.
    /// </summary>
    public Button[] levelButtons;
    /// <summary>
    /// Indexed by skin number: 1 to 6 unlock by level, 7 to 11 by high score, and 12 needs both.
    /// Start never touches index 0 and needs at least 13 entries.
    /// </summary>
    public Button[] skinButtons;

    public Sprite Green, Red, Pink, Purple, Rainbow, Bronze, Silver, Gold, Flame, BlueFlame, Diamond, Galaxy;

    public Text ClassicTxt, GreenTxt, RedTxt, PinkTxt, PurpleTxt, RainbowTxt, BronzeTxt, SilverTxt, GoldTxt, FlameTxt, BlueFlameTxt, DiamondTxt, GalaxyTxt;

    /// <summary>
    /// Needs at least 13 entries: entry k - 1 marks skin k as chosen, and entry 12 marks skin 0.
    /// </summary>
    public Text[] medalTexts;

    /// <summary>
    /// Receives the spin that every skin choice applies.
    /// </summary>
    public Rigidbody rb;

    void Awake()
    {
    }

    void Start()
    {
        // The high score is saved as a float and the cast truncates, so 149.9 counts as 149 and
        // misses the 150 threshold.
        int Highscore = (int)PlayerPrefs.GetFloat("Highscore");
        // Defaults to 1 when nothing is saved, so on a fresh install only the first level button
        // escapes being switched off.
        int levelReached = PlayerPrefs.GetInt("levelReached", 1);

        for (int i = 0; i < levelButtons.Length; i++)
        {
            // Example: with levelReached 3, indices 0 to 2 (levels 1 to 3) are left alone and
            // index 3 onward is switched off.
            if(i + 1 > levelReached)
            {
                levelButtons[i].interactable = false;
            }
        }

        // Level thresholds are strict: reaching level 6 unlocks skin 1, and level 31 unlocks skin
        // 6. Each unlock turns the button on, swaps in its sprite and hides its text.
        if(levelReached > 5)
        {
            skinButtons[1].interactable = true;
            skinButtons[1].GetComponent<Image>().sprite = Green;
            GreenTxt.enabled = false;
        }
        if(levelReached > 10)
        {
            skinButtons[2].interactable = true;
            skinButtons[2].GetComponent<Image>().sprite = Red;
            RedTxt.enabled = false;
        }
        if (levelReached > 15)
        {
            skinButtons[3].interactable = true;
            skinButtons[3].GetComponent<Image>().sprite = Pink;
            PinkTxt.enabled = false;
        }
        if (levelReached > 20)
        {
            skinButtons[4].interactable = true;
            skinButtons[4].GetComponent<Image>().sprite = Purple;
            PurpleTxt.enabled = false;
        }
        if (levelReached > 25)
        {
            skinButtons[5].interactable = true;
            skinButtons[5].GetComponent<Image>().sprite = Rainbow;
            RainbowTxt.enabled = false;
        }
        if (levelReached > 30)
        {
            skinButtons[6].interactable = true;
            skinButtons[6].GetComponent<Image>().sprite = Galaxy;
            GalaxyTxt.enabled = false;
        }


        // Score thresholds are inclusive and cumulative: a high score of 260 unlocks indices 7 to
        // 10.
        if (Highscore >= 50)
        {
            skinButtons[7].interactable = true;
            skinButtons[7].GetComponent<Image>().sprite = Bronze;
            BronzeTxt.enabled = false;
        }
        if (Highscore >= 100)
        {
            skinButtons[8].interactable = true;
            skinButtons[8].GetComponent<Image>().sprite = Silver;
            SilverTxt.enabled = false;
        }
        if (Highscore >= 150)
        {
            skinButtons[9].interactable = true;
            skinButtons[9].GetComponent<Image>().sprite = Gold;
            GoldTxt.enabled = false;
        }
        if (Highscore >= 250)
        {
            skinButtons[10].interactable = true;
            skinButtons[10].GetComponent<Image>().sprite = Flame;
            FlameTxt.enabled = false;
        }
        if (Highscore >= 500)
        {
            skinButtons[11].interactable = true;
            skinButtons[11].GetComponent<Image>().sprite = BlueFlame;
            BlueFlameTxt.enabled = false;
        }
        // Needs both level 31 or more and a high score of at least 500.
        if(levelReached > 30 && Highscore >= 500)
        {
            skinButtons[12].interactable = true;
            skinButtons[12].GetComponent<Image>().sprite = Diamond;
            DiamondTxt.enabled = false;
        }

        // With nothing saved this reads 0, the default skin, which shows medalTexts[12]; a saved 9
        // shows medalTexts[8]. Start never hides the other entries, so they keep their scene
        // state.
        int activeSkinIndex = PlayerPrefs.GetInt("ActiveSkinIndex");
        if (activeSkinIndex != 0) {
            medalTexts[activeSkinIndex - 1].enabled = true;
        } else {
            medalTexts[12].enabled = true;
        }
    }

    /// <summary>
    /// Selects skin 0. Here and in every selection method below, the loop skips the chosen entry,
    /// so exactly one medal text stays enabled.
    /// </summary>
    public void ClassicText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 0);
        medalTexts[12].enabled = true;
        // Crown index 6 is shared by skin 0 and skins 1 to 6; only skins 7 to 12 store their own
        // crown index.
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);

        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 12)
                medalTexts[i].enabled = false;
        }
        // VelocityChange adds 90 straight to the angular velocity about this object's up axis,
        // ignoring mass, so each selection adds more spin to whatever is already there.
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }

    public void GreenText()
    {
        medalTexts[0].enabled = true;
        PlayerPrefs.SetInt("ActiveSkinIndex", 1);

        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 0)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }

    public void RedText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 2);
        medalTexts[1].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 1)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }

    public void PinkText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 3);
        medalTexts[2].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 2)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void PurpleText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 4);
        medalTexts[3].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 3)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void RainbowText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 5);
        medalTexts[4].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 4)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void GalaxyText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 6);
        medalTexts[5].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 6);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 5)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }

    public void BronzeText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 7);
        medalTexts[6].enabled = true;

        // From here on each skin stores its own crown index, 0 to 5.
        PlayerPrefs.SetInt("ActiveCrownIndex", 0);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 6)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void SilverText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 8);
        medalTexts[7].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 1);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if(i != 7)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void GoldText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 9);
        medalTexts[8].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 2);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if(i != 8)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void FlameText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 10);
        medalTexts[9].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 4);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if(i != 9)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void BlueFlameText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 11);
        medalTexts[10].enabled = true;
        PlayerPrefs.SetInt("ActiveCrownIndex", 5);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if(i != 10)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }
    public void DiamondText()
    {
        PlayerPrefs.SetInt("ActiveSkinIndex", 12);
        medalTexts[11].enabled = true;
        // Diamond stores crown 3 while Flame and BlueFlame store 4 and 5, so crown numbers do not
        // follow skin order.
        PlayerPrefs.SetInt("ActiveCrownIndex", 3);
        for (int i = 0; i < medalTexts.Length; i++)
        {
            if (i != 11)
                medalTexts[i].enabled = false;
        }
        rb.AddTorque(transform.up * 90f, ForceMode.VelocityChange);
    }

    /// <summary>
    /// LoadScene completes on the next frame, so the line after it still runs and sets
    /// AdManager.attemptCount to 1.
    /// </summary>
    public void Select(string levelName)
    {
        SceneManager.LoadScene(levelName);
        AdManager.attemptCount = 1;
    }
}
