/*
 * Opened face of a hint; exposes its inspector-assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenedHintUI : AHintUISide
{
    [SerializeField] private Text _text;

    public Text Text
    {
        get { return _text; }
    }
}
