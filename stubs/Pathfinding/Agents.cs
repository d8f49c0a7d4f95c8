// Stand-in for A* Pathfinding (Pathfinding.AIPath, Seeker, modifiers, RVO): with no graph the agent walks straight to its destination.
using UnityEngine;

namespace Pathfinding
{
    public enum OrientationMode { ZAxisForward, YAxisForward }
    public enum CloseToDestinationMode { Stop, ContinueToExactDestination }

    public class StartEndModifier
    {
        public enum Exactness { SnapToNode, Original, Interpolate, ClosestOnNode, NodeConnection }
        public Exactness exactStartPoint = Exactness.ClosestOnNode;
        public Exactness exactEndPoint = Exactness.ClosestOnNode;
    }

    public class Seeker : MonoBehaviour
    {
        public StartEndModifier startEndModifier = new StartEndModifier();
        public GraphMask graphMask = -1;
    }

    public class SimpleSmoothModifier : MonoBehaviour
    {
        public bool uniformLength = true;
        public int subdivisions = 2;
        public int iterations = 2;
        public float strength = 0.5f;
    }

    /// <summary>A path follower: moves at maxSpeed straight towards its destination (there is no graph to route around).</summary>
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1f;
        public float maxAcceleration = -2.5f;
        public float rotationSpeed = 360f;
        public float slowdownDistance = 0.6f;
        public float pickNextWaypointDist = 2f;
        public float endReachedDistance = 0.2f;
        public bool alwaysDrawGizmos;
        public bool slowWhenNotFacingTarget = true;
        public CloseToDestinationMode whenCloseToDestination = CloseToDestinationMode.Stop;
        public bool constrainInsideGraph;
        public float radius = 0.5f;
        public float height = 2f;
        public float repathRate = 0.5f;
        public bool canSearch = true;
        public bool canMove = true;
        public Vector3 gravity = new Vector3(float.NaN, float.NaN, float.NaN);
        public LayerMask groundMask = -1;
        [SerializeField] float centerOffsetCompatibility = float.NaN;
        public OrientationMode orientation = OrientationMode.ZAxisForward;
        public bool enableRotation = true;

        public Vector3 destination { get; set; } = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public bool reachedEndOfPath { get; private set; }
        public bool hasPath { get; private set; }

        bool HasDestination => !float.IsInfinity(destination.x) && !float.IsNaN(destination.x);

        /// <summary>Drops the current path (null) or follows the given one to its end point.</summary>
        public void SetPath(Path path)
        {
            hasPath = false;
            reachedEndOfPath = false;
            if (path is ABPath ab && !path.error) destination = ab.endPoint;
        }

        /// <summary>Moves the agent to the point at once and drops its path.</summary>
        public void Teleport(Vector3 newPosition, bool clearPath = true)
        {
            transform.position = newPosition;
            if (clearPath) SetPath(null);
        }

        void Update()
        {
            if (!HasDestination) { hasPath = false; return; }
            hasPath = canSearch || hasPath;
            Vector3 pos = transform.position, to = destination - pos;
            float dist = to.magnitude;
            reachedEndOfPath = dist <= endReachedDistance;
            if (!canMove || reachedEndOfPath && whenCloseToDestination == CloseToDestinationMode.Stop) return;
            float step = maxSpeed * Time.deltaTime;
            transform.position = step >= dist ? destination : pos + to * (step / dist);
            reachedEndOfPath = Vector3.Distance(transform.position, destination) <= endReachedDistance;
        }
    }
}

namespace Pathfinding.RVO
{
    /// <summary>Local avoidance between agents; agents do not steer around each other here.</summary>
    public class RVOController : MonoBehaviour { }
    public class RVOSimulator : MonoBehaviour { }
}
