/*
 * Spawns one disabled copy of every prefab under this object, turns a random one on, then switches
 * copies each time the current one reports that its run is over. CharacterHelloController runs its
 * path while enabled and clears IsActive when done. FabricCorutine polls that flag once per
 * physics step and enables the next copy, which restarts its path through OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one pooled instance per prefab and shows a random one at a time, never the same one twice
/// in a row while there are two or more.
/// </summary>
public class MenuCharacterCreator : MonoBehaviour
{
    [SerializeField]
    private List<CharacterHelloController> _prefabs;
    [SerializeField]
    private List<Vector3> _points;
    [SerializeField]
    private Vector3 _startPoint;

    private List<CharacterHelloController> _units;

    private CharacterHelloController _currentUnit;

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

    private void Start()
    {
        InitUnits();
        StartCoroutine(FabricCorutine());
    }

    private void InitUnits()
    {
        _units = new List<CharacterHelloController>(_prefabs.Count);

        foreach (CharacterHelloController p in _prefabs)
        {
            GameObject g = Instantiate(p.gameObject, transform);
            g.SetActive(false);
            g.transform.localScale = Vector3.one;
            CharacterHelloController c = g.GetComponent<CharacterHelloController>();
            // Every copy gets the same _points list object rather than a copy of it, so later
            // changes to that list reach all units.
            c.Points = _points;
            c.StartPoint = _startPoint;
            _units.Add(c);
        }
        _currentUnit = _units[Random.Range(0, _units.Count)];
        _currentUnit.gameObject.SetActive(true);
    }

    private IEnumerator FabricCorutine()
    {
        while (true)
        {
            if (!_currentUnit.IsActive)
            {
                _currentUnit.gameObject.SetActive(false);
                CharacterHelloController c = _units[Random.Range(0, _units.Count)];
                while (c == _currentUnit && _units.Count > 1) c = _units[Random.Range(0, _units.Count)];
                _currentUnit = c;
                _currentUnit.gameObject.SetActive(true);
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
