// Stand-in for A* Pathfinding Project (namespace Pathfinding): AIPath has no navmesh; a path is the straight
// line to the destination, found at once when searched (every frame while canSearch), and the agent moves
// along it at maxSpeed on the engine clock, slowing within slowdownDistance and stopping within
// endReachedDistance.
using System;
using UnityEngine;

namespace Pathfinding
{
    public interface IAstarAI
    {
        Vector3 destination { get; set; }

        Action onSearchPath { get; set; }
    }

    // A computed path; none is built by this stand-in, SetPath(null) clears the current one.
    public class Path
    {
    }

    public class AIPath : MonoBehaviour, IAstarAI
    {
        public float maxSpeed = 1f;
        public float endReachedDistance = 0.2f;
        public float slowdownDistance = 0.6f;
        public bool canMove = true;
        public bool canSearch = true;

        private Vector3 _Destination = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        private Vector3 _PathEnd;
        private bool _HasPath;

        public bool isStopped { get; set; }

        public Vector3 destination
        {
            get { return _Destination; }
            set { _Destination = value; }
        }

        public Action onSearchPath { get; set; }

        public bool hasPath => _HasPath;

        // Searches finish in the same call, so none is ever pending.
        public bool pathPending => false;

        public bool reachedEndOfPath => _HasPath && Vector3.Distance(transform.position, _PathEnd) <= endReachedDistance;

        public void SearchPath()
        {
            onSearchPath?.Invoke();
            if (float.IsInfinity(_Destination.x) || float.IsNaN(_Destination.x))
            {
                _HasPath = false;
                return;
            }
            _PathEnd = _Destination;
            _HasPath = true;
        }

        public void SetPath(Path path, bool updateDestinationFromPath = true)
        {
            if (path == null)
            {
                _HasPath = false;
            }
        }

        public void Teleport(Vector3 newPosition, bool clearPath = true)
        {
            transform.position = newPosition;
            if (clearPath)
            {
                SetPath(null);
            }
        }

        public void MovementUpdate(float deltaTime, out Vector3 nextPosition, out Quaternion nextRotation)
        {
            Vector3 position = transform.position;
            nextPosition = position;
            nextRotation = transform.rotation;
            if (!_HasPath || isStopped)
            {
                return;
            }
            Vector3 toEnd = _PathEnd - position;
            float distance = toEnd.magnitude;
            if (distance <= endReachedDistance)
            {
                return;
            }
            float speed = maxSpeed;
            if (slowdownDistance > 0f && distance < slowdownDistance)
            {
                speed *= distance / slowdownDistance;
            }
            nextPosition = Vector3.MoveTowards(position, _PathEnd, speed * deltaTime);
            Vector3 flat = new Vector3(toEnd.x, 0f, toEnd.z);
            if (flat.sqrMagnitude > 1e-6f)
            {
                nextRotation = Quaternion.LookRotation(flat);
            }
        }

        public void FinalizeMovement(Vector3 nextPosition, Quaternion nextRotation)
        {
            transform.position = nextPosition;
            transform.rotation = nextRotation;
        }

        private void Update()
        {
            if (canSearch)
            {
                SearchPath();
            }
            if (canMove)
            {
                MovementUpdate(UnityEngine.Time.deltaTime, out Vector3 nextPosition, out Quaternion nextRotation);
                FinalizeMovement(nextPosition, nextRotation);
            }
        }
    }

}
