// Stand-in for A* Pathfinding (Pathfinding.AstarPath, AstarData, graphs, paths): keeps saved graph bytes as they are but reads no graphs from them, so no path is searched; a grid graph set on the data gives its nodes, all walkable.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    /// <summary>A node position in millimetres, as A* stores it.</summary>
    public struct Int3
    {
        public int x, y, z;
        public static explicit operator Vector3(Int3 p) => new Vector3(p.x * 0.001f, p.y * 0.001f, p.z * 0.001f);
    }

    public abstract class GraphNode
    {
        public Int3 position;
        public bool Walkable { get; set; } = true;
    }

    public struct NNInfo
    {
        public GraphNode node;
        public Vector3 position;
    }

    public class NNConstraint
    {
        public bool constrainWalkability;
        public bool walkable = true;
        public static NNConstraint None => new NNConstraint();
    }

    public struct GraphMask
    {
        public int value;
        public static implicit operator GraphMask(int mask) => new GraphMask { value = mask };
    }

    public abstract class NavGraph
    {
        public virtual NNInfo GetNearest(Vector3 position, NNConstraint constraint = null) => default;
        public NNInfo GetNearestForce(Vector3 position, NNConstraint constraint) => GetNearest(position, constraint);
        public virtual void GetNodes(Action<GraphNode> action) { }
        public void Scan() { }
    }

    public class GridNode : GraphNode { }

    /// <summary>A grid graph in the XY plane (as a 2D game lays it): width by depth nodes nodeSize apart around center, all
    /// walkable, as no obstacle is read; a point outside the grid is nearest to its edge.</summary>
    public class GridGraph : NavGraph
    {
        public Vector3 center;
        public int width, depth;
        public float nodeSize = 1f;
        public int Width { get => width; set => width = value; }
        public int Depth { get => depth; set => depth = value; }
        public void SetDimensions(int width, int depth, float nodeSize) { this.width = width; this.depth = depth; this.nodeSize = nodeSize; }

        readonly Dictionary<(int, int), GridNode> _nodes = new Dictionary<(int, int), GridNode>();

        GridNode Node(int x, int y)
        {
            if (!_nodes.TryGetValue((x, y), out var node))
                _nodes[(x, y)] = node = new GridNode { position = new Int3 {
                    x = Mathf.RoundToInt((center.x + (x + 0.5f - width / 2f) * nodeSize) * 1000),
                    y = Mathf.RoundToInt((center.y + (y + 0.5f - depth / 2f) * nodeSize) * 1000),
                    z = Mathf.RoundToInt(center.z * 1000) } };
            return node;
        }

        public override NNInfo GetNearest(Vector3 position, NNConstraint constraint = null)
        {
            if (width <= 0 || depth <= 0 || nodeSize <= 0) return default;
            var node = Node(Mathf.Clamp(Mathf.FloorToInt((position.x - center.x) / nodeSize + width / 2f), 0, width - 1),
                Mathf.Clamp(Mathf.FloorToInt((position.y - center.y) / nodeSize + depth / 2f), 0, depth - 1));
            return new NNInfo { node = node, position = (Vector3)node.position };
        }

        public override void GetNodes(Action<GraphNode> action)
        {
            for (int x = 0; x < width; x++)
                for (int y = 0; y < depth; y++) action(Node(x, y));
        }
    }

    /// <summary>The serialized graphs: the bytes are kept and handed back, but no graph is read from them.</summary>
    public class AstarData
    {
        byte[] _data = Array.Empty<byte>();
        public NavGraph[] graphs = Array.Empty<NavGraph>();
        public GridGraph gridGraph => Array.Find(graphs, g => g is GridGraph) as GridGraph;

        public byte[] GetData() => _data;
        public void SetData(byte[] data) => _data = data ?? Array.Empty<byte>();
        public byte[] SerializeGraphs() => _data;
        public byte[] SerializeGraphs(Serialization.SerializeSettings settings, out uint checksum)
        {
            checksum = 0;
            foreach (var b in _data) checksum = checksum * 31 + b;
            return _data;
        }
        public void DeserializeGraphs(byte[] bytes) => SetData(bytes);
        public void GetNodes(Action<GraphNode> action) { foreach (var g in graphs) g.GetNodes(action); }
    }

    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error { get; private set; }
        public string errorLog { get; private set; } = string.Empty;
        public bool IsDone() => _done;
        protected OnPathDelegate callback;
        bool _done;

        internal void Fail(string message)
        {
            error = true; errorLog = message; _done = true;
            callback?.Invoke(this);
        }

        public float GetTotalLength()
        {
            float total = 0f;
            for (int i = 1; i < vectorPath.Count; i++) total += Vector3.Distance(vectorPath[i - 1], vectorPath[i]);
            return total;
        }

        public void BlockUntilCalculated() { }

        public IEnumerator WaitForPath()
        {
            while (!_done) yield return null;
        }
    }

    public class ABPath : Path
    {
        public Vector3 startPoint, endPoint;
        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
            => new ABPath { startPoint = start, endPoint = end, callback = callback };
    }
}

/// <summary>The scene's pathfinder (global namespace, as in A*): its graphs are those read from its data, none here.</summary>
public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public Pathfinding.AstarData data = new Pathfinding.AstarData();
    public Pathfinding.NavGraph[] graphs => data.graphs;
    public float maxNearestNodeDistance = 100f;

    void Awake() { if (active == null) active = this; }
    void OnDestroy() { if (active == this) active = null; }

    public void Scan() { foreach (var g in graphs) g.Scan(); }

    /// <summary>The node nearest to the point over all graphs (none: there are no graphs).</summary>
    public Pathfinding.NNInfo GetNearest(Vector3 position) => default;

    /// <summary>Searches the path; with no graph to search it fails at once.</summary>
    public static void StartPath(Pathfinding.Path path, bool pushToFront = false) => path.Fail("No graph can be searched: the path data is not read here.");
}

namespace Pathfinding.Serialization
{
    public class SerializeSettings
    {
        public bool nodes = true;
        public bool editorSettings;
        public static SerializeSettings Settings => new SerializeSettings();
    }
}
