/*
 * On start, fits every recast graph's bounds to the scene and then scans all graphs of the
 * assigned pathfinder.
 */
using UnityEngine;
using Pathfinding;
using SensorToolkit;

public class DebugCreateAster : MonoBehaviour
{
    public AstarPath pathFinder;

    // Start is called before the first frame update
    void Start()
    {
        foreach (var g in pathFinder.graphs)
        {
            var rc = g as RecastGraph;
            if (rc != null)
            {
                rc.SnapForceBoundsToScene();
            }
        }

        // Bounds are snapped in a first pass so every graph has its final bounds before scanning.
        foreach (var g in pathFinder.graphs)
        {

            // Draining the enumerator steps each scan through to its end within Start.
            foreach (var p in pathFinder.ScanAsync(g))
            {

            }
        }
    }

    void Update()
    {
    }
}
