/*
 * Base for the two faces of a hint; Hint finds the nearest HintUI among its parents.
 */
using UnityEngine;

public abstract class AHintUISide : MonoBehaviour
{
    public HintUI Hint
    {
        get { return GetComponentInParent<HintUI>(); }
    }
}
