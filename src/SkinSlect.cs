/*
 * Declares a component whose Start is empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkinSlect : MonoBehaviour
{
    void Start()
    {
    }
}
