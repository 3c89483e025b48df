/*
 * Drives a flippable hint card whose front and back child views swap depending on which way the
 * card faces around its local Y axis, checked every frame by a coroutine. InitHint loads a hint
 * from HintData by key and 1-based number, sets the closed view's state and the opened view's
 * text, and notifies listeners. Clicks toggle a closed hint between Closed and Enabled, or spin an
 * already opened card with LeanTween, ignoring further clicks until the tween ends. Registered
 * listeners are told after each init and click.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintUI : MonoBehaviour
{
    [SerializeField]
    private ClosedHintUI _closed;

    [SerializeField]
    private OpenedHintUI _opened;

    private int hintNumb;

    private string hintKey;

    public ClosedHintUI.State CurrentState => _closed.CurrentState;

    private List<IStateChanged> _listeners;

    private bool isClickable = true;

    private void Awake()
    {
        _listeners = new List<IStateChanged>(2);
    }

    private void OnEnable()
    {
        // Started by name so that StopCoroutine("CheckSide") in OnDisable can stop it.
        StartCoroutine("CheckSide");
    }

    private void OnDisable()
    {
        StopCoroutine("CheckSide");
    }

    private IEnumerator CheckSide()
    {
        while (true)
        {
            // The back view shows only when the folded angle lies strictly beyond ±90 degrees.
            float angle = GetAngleInCircle(transform.localEulerAngles.y);
            if (angle > 90 || angle < -90)
            {
                if (!_opened.gameObject.activeSelf)
                {
                    _opened.gameObject.SetActive(true);
                }
                if (_closed.gameObject.activeSelf)
                {
                    _closed.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!_closed.gameObject.activeSelf)
                {
                    _closed.gameObject.SetActive(true);
                }
                if (_opened.gameObject.activeSelf)
                {
                    _opened.gameObject.SetActive(false);
                }
            }
            yield return null;
        }
    }

    public void InitHint(string key, int numb)
    {
        hintKey = key;
        hintNumb = numb;
        // numb is 1-based, so the list index is numb - 1.
        var hint = HintData.GetHint(key)[numb - 1];
        _closed.SetState(hint.IsOpened ? ClosedHintUI.State.Opened : ClosedHintUI.State.Closed);
        _opened.Text.text = hint.IsOpened ? hint.hint : string.Empty;
        NotifyStateChanged();
    }

    public void OpenHint()
    {
        // Only acts once InitHint has stored a positive number and a non-empty key.
        if (hintNumb > 0 && !hintKey.Equals(string.Empty))
        {
            Debug.Log("Begin");
            var hint = HintData.GetHint(hintKey)[hintNumb - 1];
            hint.IsOpened = true;
            // Re-running InitHint refreshes the views from the changed hint and notifies
            // listeners.
            InitHint(hintKey, hintNumb);
            Debug.Log("End");
        }
    }

    public void OnClick()
    {
        if (isClickable)
        {
            // An opened hint spins a long way when its closed view is showing, otherwise half a
            // turn back.
            switch (_closed.CurrentState)
            {
                case ClosedHintUI.State.Closed:
                    _closed.SetState(ClosedHintUI.State.Enabled);
                    break;
                case ClosedHintUI.State.Enabled:
                    _closed.SetState(ClosedHintUI.State.Closed);
                    break;
                case ClosedHintUI.State.Opened:
                    if (_closed.gameObject.activeSelf)
                    {
                        PlayOpen();
                    }
                    else
                    {
                        PlayClose();
                    }
                    break;
            }
            NotifyStateChanged();
        }
    }

    public void ChangeState(ClosedHintUI.State state)
    {
        _closed.SetState(state);
    }

    public void AddListener(IStateChanged listener)
    {
        // Duplicates are ignored so each listener hears each change once.
        if (!_listeners.Contains(listener))
        {
            _listeners.Add(listener);
        }
    }

    public void RemoveListener(IStateChanged listener)
    {
        if (_listeners.Contains(listener))
        {
            _listeners.Remove(listener);
        }
    }

    private void NotifyStateChanged()
    {
        // The list is created in Awake, so calls before then notify no one.
        if (_listeners == null) return;

        foreach (var listener in _listeners)
        {
            listener.OnStateChanged(this);
        }
    }

    public interface IStateChanged
    {
        void OnStateChanged(HintUI hint);
    }

    private void PlayOpen()
    {
        // 1260 degrees is three and a half turns, leaving the card facing the other way so
        // CheckSide swaps the views.
        AnimateCard(1260, 7f);
    }

    private void PlayClose()
    {
        AnimateCard(-180, 2f);
    }

    private void AnimateCard(float angle, float time)
    {
        // Cleared here and set back only in the tween's completion callback.
        isClickable = false;
        LeanTween.rotateLocal(gameObject, transform.localEulerAngles + new Vector3(0, angle, 0), time).setEaseOutExpo().setOnComplete(() => {
            isClickable = true;
        });
    }

    private float GetAngleInCircle(float angle)
    {
        // Folds an Euler angle into about -180..180; for example 270 gives 270 - 1*360 = -90,
        // which still counts as the front side.
        return angle - Mathf.RoundToInt(angle / 360) * 360;
    }
}
