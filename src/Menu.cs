/*
 * Menu actions: start loads the next scene in build order and Redo reloads the current one, and
 * both set AdManager.attemptCount to 1. The info methods show or hide infoUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject infoUI;
    public void start()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        AdManager.attemptCount = 1;
    }

    public static void Redo()
    {
       SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        AdManager.attemptCount = 1;
    }

    public void infoActive()
    {
        infoUI.SetActive(true);
    }

    public void infoDisable()
    {
        infoUI.SetActive(false);
    }
}
