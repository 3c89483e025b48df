// Stand-in for the LeanTween tween library: a small working replacement that tweens over game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween : MonoBehaviour
{
    private static LeanTween _runner;
    private static readonly List<LTDescr> _tweens = new List<LTDescr>();

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(new LTDescr(gameObject, time, t.localPosition, to, v => t.localPosition = v));
    }

    /// <summary>Fades the alpha of the Image's colour.</summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        Image image = rectTransform.GetComponent<Image>();
        return Add(new LTDescr(rectTransform.gameObject, time, new Vector3(image.color.a, 0), new Vector3(to, 0),
            v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x)));
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(new LTDescr(gameObject, time, t.localEulerAngles, to, v => t.localEulerAngles = v));
    }

    public static bool isTweening(GameObject gameObject)
    {
        return _tweens.Exists(t => t._target == gameObject);
    }

    private static LTDescr Add(LTDescr tween)
    {
        if (!_runner)
        {
            _tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            _runner = go.AddComponent<LeanTween>();
        }
        _tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (LTDescr tween in _tweens.ToArray())
        {
            if (tween.Tick(Time.deltaTime)) _tweens.Remove(tween);
        }
    }
}

/// <summary>One tween: from its start value to its target in time seconds; a ping-pong loop goes
/// there and back.</summary>
public class LTDescr
{
    public Vector3 from;

    internal readonly GameObject _target;
    private readonly float _time;
    private readonly Vector3 _to;
    private readonly Action<Vector3> _apply;
    private float _passed;
    private int _legs = 1;
    private int _leg;
    private bool _paused;
    private bool _easeOutExpo;
    private Action _onComplete;
    private Action<object> _onCompleteParam;

    internal LTDescr(GameObject target, float time, Vector3 start, Vector3 to, Action<Vector3> apply)
    {
        _target = target;
        _time = time;
        from = start;
        _to = to;
        _apply = apply;
    }

    public LTDescr pause()
    {
        _paused = true;
        return this;
    }

    public LTDescr resume()
    {
        _paused = false;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(-1);
    }

    /// <summary>loops there-and-back trips; below 0 forever.</summary>
    public LTDescr setLoopPingPong(int loops)
    {
        _legs = loops < 0 ? -1 : loops * 2;
        return this;
    }

    public LTDescr setEaseOutExpo()
    {
        _easeOutExpo = true;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    /// <summary>
    /// This stub has no setOnCompleteParam, so this callback always receives null; the real
    /// LeanTween passes the value given to setOnCompleteParam.
    /// </summary>
    public LTDescr setOnComplete(Action<object> onComplete)
    {
        _onCompleteParam = onComplete;
        return this;
    }

    /// <summary>Advances the tween; true when it has ended.</summary>
    internal bool Tick(float deltaTime)
    {
        if (!_target) return true;
        if (_paused) return false;
        _passed += deltaTime;
        float t = Math.Min(_passed / _time, 1);
        if (_easeOutExpo && t < 1) t = 1 - (float)Math.Pow(2, -10 * t);
        _apply(_leg % 2 == 1 ? Vector3.Lerp(_to, from, t) : Vector3.Lerp(from, _to, t));
        if (_passed < _time - 0.0001f) return false;
        _passed = 0;
        _leg++;
        if (_legs < 0 || _leg < _legs) return false;
        if (_onComplete != null) _onComplete();
        if (_onCompleteParam != null) _onCompleteParam(null);
        return true;
    }
}
