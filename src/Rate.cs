/*
 * Opens a fixed store URL when the Rate button fires or rater is called. playButton shows menuUI
 * and hides and disables the play button.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rate : MonoBehaviour
{
    public GameObject menuUI;
    public Button play;
    void Update()
    {
        if (Input.GetButtonDown("Rate"))
        {
            rater();
        }
    }




    public void rater()
    {
        Debug.Log("running");
        Application.OpenURL("market://details?id=com.SyveVan.DodgeTheRed");
    }

    public void playButton()
    {
        menuUI.active = true;
        play.interactable = false;
        play.GetComponent<Image>().enabled = false;
    }
}
