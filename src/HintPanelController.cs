/*
 * When enabled, builds one HintUI per hint of the scene at index 1, and destroys them when
 * disabled. It listens to each hint's state changes so that at most one hint is Enabled, tracked
 * in _currentEnabled. A coroutine checks every frame and opens the enabled hint, with an ad first,
 * as soon as there is one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HintPanelController : MonoBehaviour, HintUI.IStateChanged
{
    [SerializeField] private RectTransform _hintPrefab;

    private static int _hintsNo;

    private HintUI _currentEnabled;

    public HintUI CurrentEnabled
    {
        get { return _currentEnabled; }
        set { _currentEnabled = value; }
    }

    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        CreateHints();
        StartCoroutine("LoadAd");
    }

    private void OnDisable()
    {
        DestroyHints();
        StopAllCoroutines();
    }

    private void DestroyHints()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and every index stays valid.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<HintUI>().RemoveListener(this);
            Destroy(transform.GetChild(i).gameObject);
        }

        CurrentEnabled = null;
    }

    private void CreateHints()
    {
        CurrentEnabled = null;

        // Hints are numbered from 1, so the first hint gets 1.
        for (int i = 0; i < HintData.GetHint(SceneManager.GetSceneAt(1).name).Length; i++)
        {
            HintUI hint = Instantiate(_hintPrefab, transform).GetComponent<HintUI>();
            hint.AddListener(this);
            hint.InitHint(SceneManager.GetSceneAt(1).name, i + 1);
            hint.transform.localScale = Vector3.one;
        }
    }

    public void Reload()
    {
        // Stopping first means only one reload runs at a time.
        StopCoroutine("ReloadHints");
        StartCoroutine("ReloadHints");
    }

    private IEnumerator ReloadHints()
    {
        DestroyHints();
        // Waits one frame so the deferred destroys finish before the new hints are added as
        // children.
        yield return null;
        CreateHints();
    }

    private IEnumerator LoadAd()
    {
        while (true)
        {
            if (_currentEnabled)
            {
                UnlockHint();
            }

            yield return null;
        }
    }

    public void UnlockHint()
    {
        FindObjectOfType<AppodealADS>().showNonScipp();
        _currentEnabled.OpenHint();
    }

    public void OnStateChanged(HintUI hint)
    {
        // A hint that left Enabled stops being the current one only if it was the current one.
        if (hint.CurrentState != ClosedHintUI.State.Enabled && _currentEnabled == hint)
        {
            CurrentEnabled = null;
        }

        if (hint.CurrentState == ClosedHintUI.State.Enabled)
        {
            // Closing the earlier enabled hint before storing the new one keeps at most one hint
            // enabled.
            if (_currentEnabled && _currentEnabled != hint)
            {
                _currentEnabled.ChangeState(ClosedHintUI.State.Closed);
            }

            CurrentEnabled = hint;
        }
    }
}
