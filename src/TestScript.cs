/*
 * Draws the serialized transforms as a green iTween path gizmo in the scene view.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {
    [SerializeField] private Transform[] _path;

    private void Start() {
    }

    private void Update() {
    }
    
    void OnDrawGizmos ()
    {
        iTween.DrawPath (_path, Color.green);
    }
}
