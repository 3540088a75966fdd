// Stand-in for A* Pathfinding Project: the AstarPath scene object (global namespace, as in the asset) and its
// graphs. No navmesh is built: AIPath walks straight lines, so scans and graph updates have nothing to
// compute; ScanAsync reports one finished step per graph.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    // The graphs of this object; the start or a test fills it.
    public NavGraph[] graphs = new NavGraph[0];

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    // Stand-in: counts the scans, the one trace a scan leaves here.
    public int scanCount;

    public void Scan()
    {
        scanCount++;
    }

    public IEnumerable<Progress> ScanAsync(NavGraph graph)
    {
        yield return new Progress(1f);
    }

    public void UpdateGraphs(GraphUpdateObject update)
    {
    }
}

namespace Pathfinding
{
    public abstract class NavGraph
    {
    }

    public class RecastGraph : NavGraph
    {
        // Fits the graph's bounds to the scene's geometry; there is no geometry to fit here.
        public void SnapForceBoundsToScene()
        {
        }
    }

    public struct Progress
    {
        public readonly float progress;

        public Progress(float progress)
        {
            this.progress = progress;
        }
    }

    public class GraphUpdateObject
    {
        public Bounds bounds;
        public bool updatePhysics = true;
        public bool modifyTag;
        public int setTag;

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }
    }
}
