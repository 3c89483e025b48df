/*
 * Turns a press and release inside a scroll view into a hint click, but only when the pointer
 * moved less than a small distance based on screen width. The hit object must carry an AHintUISide
 * itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickInScrollRect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] private float _maxDragDistToClickInWidthPercent = 0.7f;
    
    private float _maxDist;
    private Vector2 _startPos;
    
    private void Awake()
    {
        // The field is a percentage, so it is divided by 100: the default 0.7 on a 1080 px wide
        // screen gives 7.56 px.
        _maxDist = Screen.width * _maxDragDistToClickInWidthPercent / 100f;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _startPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A longer move counts as a drag, so nothing is clicked.
        if (Vector2.Distance(_startPos, eventData.position) < _maxDist)
        {
            GameObject obj =  eventData.pointerCurrentRaycast.gameObject;
            Debug.Log(obj ? obj.name : string.Empty);
            if (obj)
            {
                AHintUISide hintUI = obj.GetComponent<AHintUISide>();
                if (hintUI)
                {
                    hintUI.Hint.OnClick();
                }
            }
        }
    }
}
