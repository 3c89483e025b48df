/*
 * While this object is active, the scene's ViewController is disabled; disabling this object
 * enables it again. If no controller exists, nothing happens.
 */
using EvlaLin;
using UnityEngine;

public class Pause : MonoBehaviour
{
    private void OnEnable()
    {
        ViewController vController = FindObjectOfType<ViewController>();
        if (vController)
        {
            vController.enabled = false;
        }
    }

    private void OnDisable()
    {
        ViewController vController = FindObjectOfType<ViewController>();
        if (vController)
        {
            vController.enabled = true;
        }
    }
}
