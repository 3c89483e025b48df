// Stand-in for the iTween animation library: a small working replacement that moves an object along
// a path at a speed over game time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3[] _path;
    private float _speed;
    private int _next;

    /// <summary>Moves along "path" (world positions) at "speed" units a second.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._path = (Vector3[])args["path"];
        tween._speed = Convert.ToSingle(args["speed"]);
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>No gizmo screen here: the path is printed.</summary>
    public static void DrawPath(Transform[] path, Color color)
    {
        Console.WriteLine("[iTween] path " + string.Join(" -> ", path.Select(t => t.position.ToString())));
    }

    private void Update()
    {
        float step = _speed * Time.deltaTime;
        while (_next < _path.Length && step > 0)
        {
            float distance = Vector3.Distance(transform.position, _path[_next]);
            if (distance > step)
            {
                transform.position = Vector3.Lerp(transform.position, _path[_next], step / distance);
                return;
            }
            transform.position = _path[_next++];
            step -= distance;
        }
        Stop(gameObject);
    }
}
