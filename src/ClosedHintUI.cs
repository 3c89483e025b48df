/*
 * Shows the closed face of a hint, swapping its Image sprite to match one of three states.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ClosedHintUI : AHintUISide
{
    public enum State
    {
        Closed,
        Enabled,
        Opened
    }

    [SerializeField] private Sprite _closed;
    [SerializeField] private Sprite _enabled;
    [SerializeField] private Sprite _opened;

    [SerializeField] private Image _image;

    /// <summary>
    /// Starts as Closed, the first enum value, but no sprite is set until SetState is first called.
    /// </summary>
    private State _currentState;

    public State CurrentState
    {
        get { return _currentState; }
    }

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void SetState(State state)
    {
        switch (state)
        {
            case State.Closed:
                _image.sprite = _closed;
                break;
            case State.Enabled:
                // Enabled is accepted only from Closed; from Enabled or Opened the call returns
                // before the state is stored, so an opened hint cannot go back to Enabled.
                if(_currentState == State.Closed)
                    _image.sprite = _enabled;
                else
                    return;
                break;
            case State.Opened:
                _image.sprite = _opened;
                break;
        }

        _currentState = state;
    }
}
