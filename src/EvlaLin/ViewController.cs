using UnityEngine;

namespace EvlaLin
{
    /// <summary>
    /// The level view that Pause switches off while the game is paused.
    /// </summary>
    public class ViewController : MonoBehaviour
    {
    }
}
