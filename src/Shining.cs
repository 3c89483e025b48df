using UnityEngine;

public class Shining : MonoBehaviour
{
    [SerializeField]
    private RectTransform _shiningPrefab;
    private RectTransform _shining;

    /// <summary>
    /// Spawns the shine under this object and ping-pongs it every 3 seconds between the parent's
    /// lower-left and upper-right corners.
    /// </summary>
    void Start()
    {
        _shining = Instantiate(_shiningPrefab, transform);
        _shining.anchorMin = new Vector2(0.5f, 0.5f);
        _shining.anchorMax = new Vector2(0.5f, 0.5f);
        _shining.pivot = new Vector2(.5f, .5f);
        // Tween is paused so the start point can be set via from before it runs. The corners are
        // in this object's space, where the parent's centre sits at -localPosition.
        LTDescr b = LeanTween.moveLocal(_shining.gameObject,
            new Vector3(-transform.localPosition.x + transform.parent.GetComponent<RectTransform>().rect.width / 2,
            -transform.localPosition.y + transform.parent.GetComponent<RectTransform>().rect.height / 2), 3f).pause();
        b.from = new Vector3(-transform.localPosition.x - transform.parent.GetComponent<RectTransform>().rect.width / 2, -transform.localPosition.y - transform.parent.GetComponent<RectTransform>().rect.height / 2);
        b.setLoopPingPong();
        b.resume();
    }
}
