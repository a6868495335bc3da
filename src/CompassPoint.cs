/*
 * Looks up a point's connections in an ordered neighbour list, where a neighbour's position in the
 * list serves as its direction number.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CompassPoint : MonoBehaviour
{
    [SerializeField] private string _character;
    [SerializeField] private List<CompassPoint> _neighbours = new List<CompassPoint>();

    public string Character { get { return _character; } }

    public int GetDirection(CompassPoint point)
    {
        // The list index is the direction, so reordering the list changes every result; null
        // entries are skipped, so a null argument always gets -1.
        for (int i = 0; i < _neighbours.Count; i++)
        {
            if (_neighbours[i] != null && _neighbours[i] == point)
            {
                return i;
            }
        }

        return -1;
    }

    public bool IsNeighbour(CompassPoint point)
    {
        // Unlike GetDirection, this has no null check, so a null argument matches any null (or
        // destroyed) entry in the list.
        return _neighbours.Any(neighbour => neighbour == point);
    }
}
