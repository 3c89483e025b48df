/*
 * Fires "Play" on the first children in proportion to curVal/maxVal: for example, 1 of 4 with 8
 * children plays 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintCloudController : MonoBehaviour
{
    public void Init(float curVal, float maxVal)
    {
        int roundedVal = Mathf.RoundToInt((curVal / maxVal) * transform.childCount);
        for (int i = 0; i < roundedVal; i++)
        {
            transform.GetChild(i).GetComponent<Animator>().SetTrigger("Play");
        }
    }
}
