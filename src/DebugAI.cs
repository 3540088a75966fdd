/*
 * Keeps an A* agent heading for a target, and picks a random waypoint from WayPointManager
 * whenever no target is set. Update runs every frame and also on the agent's onSearchPath
 * callback, which OnEnable subscribes and OnDisable removes.
 */
using UnityEngine;
using Pathfinding;

public class DebugAI : MonoBehaviour
{
    IAstarAI ai;
    public Transform target;

    private void OnEnable()
    {
        ai = GetComponent<IAstarAI>();
        if (ai != null)
        {
            ai.onSearchPath += Update;
        }
    }

    private void OnDisable()
    {
        if (ai != null)
        {
            ai.onSearchPath -= Update;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(target == null)
        {
            // Once a target is chosen it stays; a new waypoint is drawn only after target becomes
            // null, for example when its object is destroyed.
            var wayPoint = SingletonMonoBehaviour<WayPointManager>.Instance.GetRandomPoint(3);

            if (wayPoint != null)
            {
                target = wayPoint.transform;
            }
        }

        if (target != null && ai != null)
        {
            ai.destination = target.position;
        }
    }
}
