/*
 * Hides this panel as soon as it is enabled whenever AppodealADS.Flag is above zero.
 */
using UnityEngine;

public class PremiumPanelController : MonoBehaviour
{
    private void OnEnable()
    {
        if (FindObjectOfType<AppodealADS>().Flag > 0)
        {
            gameObject.SetActive(false);
        }
    }
}
