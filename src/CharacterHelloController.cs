/*
 * Moves a menu character along a list of points with iTween each time its object is enabled, and
 * fires two animator triggers at times scaled from that path's length. OnEnable places the object
 * at the start point and starts the movement coroutine. The coroutine clears IsActive once its
 * estimated time has passed, and OnDisable stops the tween and the animator playback. IsActive is
 * the flag other code can poll to learn that a run is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterHelloController : MonoBehaviour
{
    public const float Speed = 1.0f;
    public const float TweenTimeCoef1 = 0.45f;
    public const float TweenTimeCoef2 = 0.45f;
    public const float PreviouseAnimationEndCoef = 0.95f;

    [SerializeField]
    private List<Vector3> _points;
    [SerializeField]
    private Vector3 _startPoint;
    [SerializeField]
    private bool _isActive;
    private Animator _animator;
    [SerializeField]
    private string _startAnimName = "StartAnim";
    [SerializeField]
    private string _endAnimName = "EndAnim";
    [SerializeField]
    private float _scaleCoef = 40;

    public List<Vector3> Points
    {
        get
        {
            return _points;
        }
        set
        {
            _points = value;
        }
    }

    public Vector3 StartPoint
    {
        get
        {
            return _startPoint;
        }
        set
        {
            _startPoint = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return _isActive;
        }
        set
        {
            _isActive = value;
        }
    }

    private void OnEnable()
    {
        InitAnimator();
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        transform.localScale = new Vector3(_scaleCoef, _scaleCoef, 1);
        _isActive = true;
        transform.position = _startPoint;
        StartCoroutine(CharacterCorutine());
    }

    private void InitAnimator()
    {
        _animator = GetComponent<Animator>();
    }

    private void OnDisable()
    {
        StopCoroutine(CharacterCorutine());
        _animator.StopPlayback();
        iTween.Stop(gameObject);
    }

    private IEnumerator AnimationCorutine(float time, float endTime)
    {
        yield return new WaitForSeconds(time);
        _animator.SetTrigger( _startAnimName);
        // Subtracting time makes the end trigger fire at endTime × PreviouseAnimationEndCoef,
        // counted from the coroutine's start, which is just before the run ends.
        yield return new WaitForSeconds(endTime * PreviouseAnimationEndCoef - time);
        _animator.SetTrigger( _endAnimName);
    }

    private IEnumerator CharacterCorutine()
    {
        Hashtable options = new Hashtable();
        options.Add("speed", Speed);
        options.Add("path", _points.ToArray());
        options.Add("ignoretimescale", false);
        options.Add("lookahead", 1);
        options.Add("looktime", 1);
        iTween.MoveTo(gameObject, options);

        float time = 0;
        float timeToP1 = Vector3.Distance(gameObject.transform.position, _points[0]) / Speed;
        // Each term is the straight-line distance from the position at tween start to one point,
        // not the length of each leg. For example, with Speed 1 and two points 2 and 5 units away,
        // timeToP1 is 2 and time is 7. The start trigger then fires at 0.9 s, the end trigger at 7
        // × 0.45 × 0.95 = 2.9925 s, and IsActive turns false at 3.15 s.
        for (int i = 0; i < _points.Count; i++)
        {
            time += Vector3.Distance(gameObject.transform.position, _points[i]) / Speed;
        }
        StartCoroutine(AnimationCorutine(timeToP1 * TweenTimeCoef1, time* TweenTimeCoef2));
        yield return new WaitForSeconds(time * TweenTimeCoef2);
        _isActive = false;
    }
}
