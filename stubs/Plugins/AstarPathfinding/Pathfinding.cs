// Stand-in for the A* Pathfinding Project (Pathfinding, Pathfinding.RVO, global AstarPath): there is no graph; an AIPath's path is the straight line to its destination, followed at its speed.
using System;
using UnityEngine;

namespace Pathfinding
{
    public enum CloseToDestinationMode { Stop, ContinueToExactDestination }

    public class NavGraph { }

    public abstract class AIBase : MonoBehaviour
    {
        public float maxSpeed = 1f;
        public float repathRate = 0.5f;
        public bool canSearch = true;
        public bool canMove = true;
        public bool constrainInsideGraph;
        public Action onSearchPath;
        [NonSerialized] Vector3 dest = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

        public Vector3 destination { get => dest; set => dest = value; }
        public bool isStopped { get; set; }
        public Vector3 position => transform.position;
    }

    public class AIPath : AIBase
    {
        public float endReachedDistance = 0.2f;
        public float pickNextWaypointDist = 2f;
        public CloseToDestinationMode whenCloseToDestination = CloseToDestinationMode.Stop;
        [NonSerialized] Vector3 pathEnd;
        [NonSerialized] bool pathFound;
        [NonSerialized] float lastRepath = float.NegativeInfinity;

        public bool hasPath => pathFound;
        /// <summary>
        /// Always false in this stub, because SearchPath sets the path at once. In the A*
        /// Pathfinding Project it is true while a requested path is still being calculated.
        /// </summary>
        public bool pathPending => false;
        public bool reachedEndOfPath => pathFound && remainingDistance <= endReachedDistance;
        public bool reachedDestination => pathFound && Flat(destination - position) <= endReachedDistance;
        public float remainingDistance => pathFound ? Flat(pathEnd - position) : float.PositiveInfinity;

        static float Flat(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y);

        public void SearchPath()
        {
            if (float.IsPositiveInfinity(destination.x)) return;
            onSearchPath?.Invoke();
            lastRepath = Time.time;
            if (float.IsPositiveInfinity(destination.x)) return;
            pathEnd = destination;
            pathFound = true;
        }

        protected virtual void OnDisable() { pathFound = false; lastRepath = float.NegativeInfinity; }

        protected virtual void Update()
        {
            if (canSearch && Time.time - lastRepath >= repathRate) SearchPath();
            if (!canMove || !pathFound || isStopped) return;
            var p = transform.position;
            var d = pathEnd - p;
            float dist = Flat(d);
            if (dist <= 0f || (whenCloseToDestination == CloseToDestinationMode.Stop && dist <= endReachedDistance)) return;
            float step = Math.Min(maxSpeed * Time.deltaTime, dist);
            transform.position = new Vector3(p.x + d.x / dist * step, p.y + d.y / dist * step, p.z);
        }
    }
}

namespace Pathfinding.RVO
{
    public class RVOController : MonoBehaviour
    {
        public float radius = 0.5f;
        public bool locked;
    }
}

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public Pathfinding.NavGraph[] graphs = new Pathfinding.NavGraph[0];
    /// <summary>
    /// Never set true in this stub. In the library it is true while a graph scan is running.
    /// </summary>
    public bool isScanning { get; private set; }

    protected virtual void Awake() { active = this; }

    // Nothing to scan: paths are straight lines.
    public void Scan(Pathfinding.NavGraph[] graphsToScan = null) { }
}
