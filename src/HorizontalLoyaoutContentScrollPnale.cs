/*
 * Resizes horizontally laid out content so that it ends at its last child each time the child
 * count changes, then moves the scrollbar back to the start. The check runs in a coroutine that
 * lives while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HorizontalLoyaoutContentScrollPnale : MonoBehaviour
{
   [SerializeField] private Scrollbar _scrollbar; 
   private int _lastCount;
   private HorizontalLayoutGroup _horizontalLayoutGroup;
   private RectTransform _rectTransform;

   private IEnumerator CorrectContent()
   {
      while (true)
      {
         yield return null;
         // Empty content is never resized, and _lastCount then keeps its old value.
         if (_lastCount != transform.childCount && transform.childCount != 0)
         {
            RectTransform child = transform.GetChild(transform.childCount - 1).GetComponent<RectTransform>();
            // The right edge is the last child's anchored x plus half its width, plus the layout
            // group's right padding when there is one.
            float width = child.anchoredPosition.x + child.rect.width / 2 +
                          (_horizontalLayoutGroup ? _horizontalLayoutGroup.padding.right : 0);
            // Shifts sizeDelta by the gap between the wanted width and the current width: with a
            // rect of 800, a sizeDelta.x of 0 and a wanted width of 1200, sizeDelta.x becomes 400.
            _rectTransform.sizeDelta =
               new Vector2(width - _rectTransform.rect.width + _rectTransform.sizeDelta.x, 0);
            _lastCount = transform.childCount;
            // The scrollbar is reset only after the frame ends, once the new size is in place.
            yield return new WaitForEndOfFrame();
            if (_scrollbar)
            {
               _scrollbar.value = 0f;
            }
         }
      }
   }

   private void OnEnable()
   {
      _horizontalLayoutGroup = GetComponent<HorizontalLayoutGroup>();
      _rectTransform = GetComponent<RectTransform>();
      if (_scrollbar)
      {
         _scrollbar.value = 0f;
      }

      StartCoroutine("CorrectContent");
   }


   private void OnDisable()
   {
      StopCoroutine("CorrectContent");
   }
}
