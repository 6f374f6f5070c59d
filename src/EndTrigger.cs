/*
 * Completes the level through the assigned GameManager when anything enters this trigger.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour
{
    public GameManager gameManager;

   

    void OnTriggerEnter()
    {
        gameManager.CompleteLevel();

    }
}
