/*
 * Blinks this RectTransform's alpha without end: a ping-pong tween to toValue over timeCycle1 with
 * loopCountCycle1 loops, then one over timeCycle2 with loopCiuntCycle2 loops, after which
 * StartBlinking starts the pair again.
 */
using UnityEngine;

public class LeanTweenBlinking : MonoBehaviour
{
    #region Inspector

    [SerializeField] private float toValue;

    [SerializeField] private float timeCycle1 = 3f;
    [SerializeField] private int loopCountCycle1 = 1;

    [SerializeField] private float timeCycle2 = 1f;
    [SerializeField] private int loopCiuntCycle2 = 2;

    #endregion

    #region Unity API

    /// <summary>
    /// An enable starts a chain unless the one from an earlier enable still runs.
    /// </summary>
    private void OnEnable()
    {
        if (!LeanTween.isTweening(gameObject))
            StartBlinking();
    }

    #endregion

    public void StartBlinking()
    {
        // Each completion starts the next tween, so the chain runs until its tweens are cancelled.
        LeanTweenBlinkingGet(timeCycle1, loopCountCycle1).setOnComplete(o =>
        {
            LeanTweenBlinkingGet(timeCycle2, loopCiuntCycle2).setOnComplete(StartBlinking);
        });
    }

    public LTDescr LeanTweenBlinkingGet(float time, int loopCount)
    {
        // The RectTransform is looked up on every call, so the object must have one.
        return LeanTween.alpha(GetComponent<RectTransform>(), toValue, time).setLoopPingPong(loopCount);
    }
}
