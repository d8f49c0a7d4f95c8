/*
 * Draws the outline and control points of a shape component on the first active target and lets
 * the user reshape it by dragging in the runtime editor. RecalculateBoundsAndRebuild picks the
 * shape kind from the components it finds, in the order A* graph, polygon collider 2D, freeform
 * Light2D, box collider, box collider 2D. It then builds two child meshes: a line mesh of edge
 * pairs and a point mesh of handles. Both are placed at the component's position and rotation,
 * with the scale multiplied into the vertices. While the pointer hovers, SelectPointOrEdge marks
 * the nearest point or edge. OnBeginDrag fixes a drag plane and snapshots the vertices, OnDrag
 * turns pointer motion into new collider or light values and refreshes the meshes, and OnDrop
 * drops the snapshots. Polygons and lights also gain a point when an edge is grabbed and lose the
 * selected point on the delete key; A* graphs are only displayed as node dots.
 */
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using Pathfinding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Kind of shape being edited, set in RecalculateBoundsAndRebuild; it routes each build, drag and
/// delete call to the matching branch. None means no editable component was found or the target is
/// inactive.
/// </summary>
public enum EShapType
{
    None,
    Box,
    Box2D,
    Polygon2D,
    Light2D,
    AStar
}
/// <summary>
/// Which A* nodes BuildPathPoint draws: CanMove shows only walkable nodes, AllGird shows every node
/// in one colour, and GirdAndMove shows every node coloured by walkability. CheckUpdataSelectInfo
/// turns hover picking off for the last two.
/// </summary>
public enum EDrawPathType
{
    None,
    CanMove,
    AllGird,
    GirdAndMove
}
/// <summary>
/// Vertices of both child meshes are kept in a frame that has the component's position and rotation
/// but no scale. Reads from a component multiply by m_localScale, and writes back to it divide by
/// the same value.
/// </summary>
public class RTE_ShapEditorTool : BaseHandle
{
    /// <summary>
    /// Returned by both SizeOfGrid and CurrentGridUnitSize, so setting either one changes the grid
    /// step the base handle works with.
    /// </summary>
    public float GridSize = 1;
    /// <summary>
    /// Index of the hovered or dragged point in the point mesh vertices, -1 for none. For boxes the
    /// last index (4) is the center handle, which moves the whole object instead of resizing it.
    /// </summary>
    private int m_selectedPointIndex = -1;
    /// <summary>
    /// Index of the first vertex of the selected edge in the line mesh, -1 for none. Edges occupy
    /// vertex pairs, and PickEdge only yields even values.
    /// </summary>
    private int m_selectedEdgeIndex = -1;
    private Color m_lineDefaultColor = Color.white;
    private Color m_PointDefaultColor = Color.green;
    /// <summary>
    /// Semi-transparent colours for A* nodes: walkable nodes, nodes in AllGird mode, and blocked
    /// nodes in GirdAndMove mode.
    /// </summary>
    private Color m_PathPointMove = new Color32(57, 89, 136, 180);
    private Color m_PathAllMode = new Color32(147, 200, 105, 180);
    private Color m_PathPointBreak = new Color32(243, 74, 003, 140);
    /// <summary>
    /// Pressing this key while a point is selected and the pointer is over the window removes that
    /// point from a polygon or light shape.
    /// </summary>
    public KeyCode DeleteKeyCode = KeyCode.K;
    public EShapType CurShapType;
    public EDrawPathType CurPathDrawType;

    /// <summary>
    /// Pointer hit on the drag plane at drag start. It stays in world space for center moves and
    /// for polygon or light drags. Box corner and edge drags convert it into the mesh frame, so
    /// each drag handler reads it in the space its begin step chose.
    /// </summary>
    private Vector3 m_beginDragPoint;
    private Vector3 m_beginDragOffset;
    /// <summary>
    /// Snapshot of mesh vertices taken when a drag starts. Drags compute from this fixed copy
    /// instead of the live mesh, so per-frame updates do not accumulate.
    /// </summary>
    private Vector3[] m_referencePoints;
    /// <summary>
    /// Working copies of the polygon and light points, edited during a drag and read by
    /// UpdatePolygonMesh and UpdateLightMesh. OnDrop sets them back to null.
    /// </summary>
    private Vector3[] m_polygonPoints;
    private Vector3[] m_lightPoints;
    /// <summary>
    /// World positions of the active targets at drag start, indexed like ActiveTargets. The
    /// center-handle move offsets each target from its entry here.
    /// </summary>
    private Vector3[] m_referencePositions;
    /// <summary>
    /// Position, rotation and lossy scale of the edited component's transform, stored by
    /// BuildSetPointAndLinePosInfo. m_localScale converts between collider units and mesh units.
    /// </summary>
    private Quaternion m_rotation;
    private Vector3 m_position;
    private Vector3 m_localScale;
    private BoxCollider m_boxCol;
    private BoxCollider2D m_box2DCol;
    private PolygonCollider2D m_polygonCollider2D;
    private Light2D m_shapLight2D;
    private AstarPath m_aStartPath;
    private MeshFilter m_lines;
    private MeshRenderer m_linesRenderer;
    private MeshFilter m_points;
    private MeshRenderer m_pointsRenderer;
    /// <summary>
    /// Light2D methods found by reflection in Awake. After each light edit they push the new shape
    /// path into the light and flag the light for an update.
    /// </summary>
    private MethodInfo m_lightSetShapFunc;
    private MethodInfo m_lightMarkForFunc;
    /// <summary>
    /// Shared by every instance of the tool. UpdateConnectedTools copies this tool's mesh positions
    /// to each other tool in the list.
    /// </summary>
    private static readonly List<RTE_ShapEditorTool> m_connectedTools = new List<RTE_ShapEditorTool>();

    protected override Transform[] Targets_Internal
    {
        get
        {
            return base.Targets_Internal;
        }
        set
        {
            base.Targets_Internal = value;

            // The indices belong to the previous target's meshes, so they are cleared before the
            // rebuild replaces those meshes.
            m_selectedEdgeIndex = -1;
            m_selectedPointIndex = -1;
            RecalculateBoundsAndRebuild();
        }
    }
    protected override float CurrentGridUnitSize
    {
        get { return SizeOfGrid; }
    }
    /// <summary>
    /// 要与网格对其的线和辅助点的尺寸.
    /// </summary>
    public override float SizeOfGrid
    {
        get { return GridSize; }
        set { GridSize = value; }
    }

    protected override void Awake()
    {
        base.Awake();

        // Two child objects hold the handle geometry: Lines for edges and Points for the vertex
        // handles. The runtime graphics layer plus the window index puts them on the layer tied to
        // this window.
        GameObject linesGo = new GameObject("Lines");
        linesGo.transform.SetParent(transform);
        linesGo.layer = Editor.CameraLayerSettings.RuntimeGraphicsLayer + Window.Index;
        m_lines = linesGo.AddComponent<MeshFilter>();
        m_lines.sharedMesh = new Mesh();
        m_linesRenderer = linesGo.AddComponent<MeshRenderer>();
        // ZTest Always draws the handles over scene geometry, so they stay visible when the shape
        // is inside or behind other objects.
        Material lineMaterial = new Material(Shader.Find("Battlehub/RTCommon/LineBillboard"));
        lineMaterial.SetFloat("_Scale", 1);
        lineMaterial.SetColor("_Color", Color.white);
        lineMaterial.SetInt("_HandleZTest", (int)UnityEngine.Rendering.CompareFunction.Always);
        m_linesRenderer.sharedMaterial = lineMaterial;

        GameObject pointsGo = new GameObject("Points");
        pointsGo.transform.SetParent(transform);
        pointsGo.layer = Editor.CameraLayerSettings.RuntimeGraphicsLayer + Window.Index;
        m_points = pointsGo.AddComponent<MeshFilter>();
        m_points.sharedMesh = new Mesh();
        m_pointsRenderer = pointsGo.AddComponent<MeshRenderer>();
        Material pointsMaterial = new Material(Shader.Find("Hidden/RTHandles/PointBillboard"));
        pointsMaterial.SetFloat("_Scale", 1.5f);
        pointsMaterial.SetColor("_Color", Color.white);
        pointsMaterial.SetInt("_HandleZTest", (int)UnityEngine.Rendering.CompareFunction.Always);
        m_pointsRenderer.sharedMaterial = pointsMaterial;

        // The reflection flags reach Light2D members whatever their visibility. The lookups run
        // once here and are reused by every light edit.
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        m_lightSetShapFunc = typeof(Light2D).GetMethod("SetShapePath", flags);
        m_lightMarkForFunc = typeof(Light2D).GetMethod("MarkForUpdate", flags);
    }
    protected override void Start()
    {
        base.Start();

        // Registers the child renderers with the camera's renderer cache. OnEnable registers them
        // again and OnDisable removes them.
        if (RTECamera != null)
        {
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            RTECamera.RenderersCache.Add(renderers, false, true);
            RTECamera.RenderersCache.Refresh();
        }
    }

    protected override RuntimePivotMode PivotMode
    {
        get { return RuntimePivotMode.Center; }
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        // Rebuilding on enable picks up any changes made to the component while the tool was off.
        RecalculateBoundsAndRebuild();

        if (RTECamera != null)
        {
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            RTECamera.RenderersCache.Add(renderers, false, true);
            RTECamera.RenderersCache.Refresh();

        }

        // Points are scaled to 4.5 times the handle scale, so they read as dots larger than the
        // line width.
        float handleSize = Appearance.HandleScale;
        m_linesRenderer.sharedMaterial.SetFloat("_Scale", handleSize);
        m_pointsRenderer.sharedMaterial.SetFloat("_Scale", 4.5f * handleSize);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (RTECamera != null)
        {
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            if (RTECamera.RenderersCache != null)
            {
                RTECamera.RenderersCache.Remove(renderers);
                RTECamera.RenderersCache.Refresh();
            }
        }
    }

    /// <summary>
    /// Finds the editable component on the first active real target and rebuilds both meshes for
    /// it. An AstarPath wins over every other component, then PolygonCollider2D, Light2D,
    /// BoxCollider and BoxCollider2D, so an object with several shapes is edited as the first one
    /// found. A Light2D that is not Freeform clears the meshes and stops, even when a collider is
    /// also present. An inactive target only sets the type to None and leaves the old meshes in
    /// place.
    /// </summary>
    public void RecalculateBoundsAndRebuild()
    {
        if (ActiveRealTargets.Length == 0
            || m_lines == null
            || m_points == null)
        {
            ClearAllMesh();
            return;
        }

        // Only the first active real target is reshaped; the other selected objects take part only
        // in the center-handle move.
        GameObject realGo = ActiveRealTargets[0].gameObject;
        if (!realGo.activeSelf)
        {
            CurShapType = EShapType.None;
            return;
        }

        m_boxCol = realGo.GetComponent<BoxCollider>();
        m_box2DCol = realGo.GetComponent<BoxCollider2D>();
        m_polygonCollider2D = realGo.GetComponent<PolygonCollider2D>();
        m_shapLight2D = realGo.GetComponent<Light2D>();
        m_aStartPath = realGo.GetComponent<AstarPath>();
        if (m_boxCol == null
          && m_polygonCollider2D == null
          && m_shapLight2D == null
            && m_aStartPath == null
         && m_box2DCol == null)
        {
            ClearAllMesh();
            return;
        }

        if (m_shapLight2D != null
            && m_shapLight2D.lightType != Light2D.LightType.Freeform)
        {
            ClearAllMesh();
            return;
        }

        // Defaults are reset first. A builder that returns before placing the meshes, such as
        // BuildPathPoint with no graphs, leaves these neutral values.
        CurShapType = EShapType.None;
        CurPathDrawType = EDrawPathType.None;
        m_rotation = Quaternion.identity;
        m_position = Vector3.zero;
        m_localScale = Vector3.one;
        if (m_aStartPath != null)
        {
            CurShapType = EShapType.AStar;
            CurPathDrawType = EDrawPathType.GirdAndMove;
            BuildPathPoint(CurPathDrawType);
        }
        else if (m_polygonCollider2D != null)
        {
            CurShapType = EShapType.Polygon2D;
            BuildPolygonMesh();
        }
        else if (m_shapLight2D != null)
        {
            CurShapType = EShapType.Light2D;
            BuildLightMesh();
        }
        else if (m_boxCol != null)
        {
            CurShapType = EShapType.Box;
            BuildBoxMesh();
        }
        else if (m_box2DCol != null)
        {
            CurShapType = EShapType.Box2D;
            Build2DBoxMesh();
        }
    }
    /// <summary>
    /// Empties both meshes so nothing is drawn. The null checks let it run when the child meshes do
    /// not exist yet.
    /// </summary>
    public void ClearAllMesh()
    {
        if (m_lines != null)
        {
            m_lines.sharedMesh.Clear();
        }
        if (m_points != null)
        {
            m_points.sharedMesh.Clear();
        }
    }
    #region 生成碰撞盒
    public void BuildBoxMesh()
    {
        BuildSetPointAndLinePosInfo(m_boxCol.transform);

        // BoxCollider.center and size are local. They are scaled by lossyScale into handle space,
        // which carries rotation but not scale.
        Vector3 centerPos = Vector3.Scale(m_boxCol.center, m_localScale);
        Vector3 extents = Vector3.Scale(m_boxCol.size, m_localScale) * 0.5f;
        Vector3[] boxVertices = GetBoxVertices(centerPos, extents);
        // The point mesh layout is fixed: indices 0 to 3 are the corners from GetBoxVertices and
        // index 4 is the center. The drag code treats index 4 as the last point and moves the
        // object with it, and it resizes corner i against corner (i + 2) % 4.
        Vector3[] pointVertices = new Vector3[]
        {
            boxVertices[0],
            boxVertices[1],
            boxVertices[2],
            boxVertices[3],
            centerPos,
        };
        BuildPointMesh(pointVertices, m_PointDefaultColor);
        // Four corners become eight line vertices. Edge k lies at vertices 2k and 2k + 1, and the
        // edge opposite vertex 2k starts 4 vertices away, which is the layout GetOffset expects.
        Vector3[] lineVertices = GetLineVertices(boxVertices);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);
        BuildLineMesh("Box3DToolMesh", lineVertices, lineIndices, linePointArray);

    }
    /// <summary>
    /// 需求位置改变更新
    /// </summary>
    public void UpdateBoxMesh()
    {
        Vector3 centerPos = Vector3.Scale(m_boxCol.center, m_localScale);
        Vector3 extents = Vector3.Scale(m_boxCol.size, m_localScale) * 0.5f;
        Vector3[] boxVertices = GetBoxVertices(centerPos, extents);
        Vector3[] pointVertices = new Vector3[]
        {
            boxVertices[0],
            boxVertices[1],
            boxVertices[2],
            boxVertices[3],
            centerPos,
        };
        BuildPointMesh(pointVertices, m_PointDefaultColor);

        // Only vertex positions are replaced. The edge count stays at eight, so the indices and
        // colours set by BuildBoxMesh remain valid, and the mesh transform is not reset during a
        // drag.
        Vector3[] lineVertices = GetLineVertices(boxVertices);
        if (SystemInfo.supportsGeometryShaders)
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        else
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        m_lines.sharedMesh.RecalculateBounds();
    }

    public void Build2DBoxMesh()
    {
        BuildSetPointAndLinePosInfo(m_box2DCol.transform);

        // The extents come from the collider's world bounds rather than from its size, so they
        // already include the transform's scale.
        Bounds bounds = m_box2DCol.bounds;
        // The offset is scaled into handle space, each component by its own axis scale. The drag
        // code divides by the same scale.
        Vector3 centerPos = new Vector3(m_box2DCol.offset.x * m_localScale.x, m_box2DCol.offset.y * m_localScale.y, 0);
        Vector3 extents = bounds.extents;
        Vector3[] boxVertices = GetBoxVertices(centerPos, extents);
        Vector3[] pointVertices = new Vector3[]
        {
            boxVertices[0],
            boxVertices[1],
            boxVertices[2],
            boxVertices[3],
            centerPos,
        };
        BuildPointMesh(pointVertices, m_PointDefaultColor);
        Vector3[] lineVertices = GetLineVertices(boxVertices);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);
        BuildLineMesh("Box2DToolMesh", lineVertices, lineIndices, linePointArray);
    }
    /// <summary>
    /// 需求位置改变更新
    /// </summary>
    public void Update2DBoxMesh()
    {
        // Same geometry as Build2DBoxMesh, but BuildSetPointAndLinePosInfo is not called, so a
        // drag in progress keeps its mesh transforms.
        Bounds bounds = m_box2DCol.bounds;
        Vector3 centerPos = new Vector3(m_box2DCol.offset.x * m_localScale.x, m_box2DCol.offset.y * m_localScale.y, 0);
        Vector3 extents = bounds.extents;
        Vector3[] boxVertices = GetBoxVertices(centerPos, extents);
        Vector3[] pointVertices = new Vector3[]
        {
            boxVertices[0],
            boxVertices[1],
            boxVertices[2],
            boxVertices[3],
            centerPos,
        };
        BuildPointMesh(pointVertices, m_PointDefaultColor);

        Vector3[] lineVertices = GetLineVertices(boxVertices);
        if (SystemInfo.supportsGeometryShaders)
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        else
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        m_lines.sharedMesh.RecalculateBounds();
    }
    #endregion
    #region 2D多边形碰撞盒
    public void BuildPolygonMesh()
    {
        BuildSetPointAndLinePosInfo(m_polygonCollider2D.transform);
        Vector2[] polygonPoints = m_polygonCollider2D.points;
        // With fewer than three points there is no closed outline. The method returns after
        // placing the meshes but before writing any vertices, so earlier geometry stays.
        if (polygonPoints.Length < 3)
        {
            return;
        }

        Vector3[] pointVertices = new Vector3[polygonPoints.Length];
        for (int i = 0; i < pointVertices.Length; i++)
        {
            pointVertices[i] = polygonPoints[i];
            // Points are drawn in a space that carries rotation but not scale, so the collider's
            // local x and y are scaled by lossyScale to match.
            pointVertices[i].x *= m_localScale.x;
            pointVertices[i].y *= m_localScale.y;
        }
        // Polygon point i maps to point-mesh vertex i and to line vertices 2i and 2i + 1, the edge
        // from it to the next point. AddPointToShap and DeletPointToShap rely on this mapping.
        Vector3[] lineVertices = GetLineVertices(pointVertices);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);
        BuildPointMesh(pointVertices, m_PointDefaultColor);
        BuildLineMesh("PolygonToolLines", lineVertices, lineIndices, linePointArray);
    }
    public void UpdatePolygonMesh()
    {
        // Copies the working points edited by OnDragPolygon. The point count does not change
        // during a drag, so only the line vertex positions need replacing.
        Vector3[] polygonPoints = new Vector3[m_polygonPoints.Length];
        for (int i = 0; i < polygonPoints.Length; i++)
        {
            polygonPoints[i] = m_polygonPoints[i];
        }

        Vector3[] lineVertices = GetLineVertices(polygonPoints);

        BuildPointMesh(polygonPoints, m_PointDefaultColor);
        if (SystemInfo.supportsGeometryShaders)
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        else
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        m_lines.sharedMesh.RecalculateBounds();
    }
    #endregion
    #region 光
    public void BuildLightMesh()
    {
        BuildSetPointAndLinePosInfo(m_shapLight2D.transform);
        // The shape path points go into the meshes unchanged, and drags send the mesh points back
        // unchanged through SetShapePath.
        Vector3[] lightPoints = m_shapLight2D.shapePath;
        if (lightPoints.Length < 3)
        {
            return;
        }

        Vector3[] lineVertices = GetLineVertices(lightPoints);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);
        BuildPointMesh(lightPoints, m_PointDefaultColor);
        BuildLineMesh("LightShapToolLines", lineVertices, lineIndices, linePointArray);
    }
    public void UpdateLightMesh()
    {
        // Builds from m_lightPoints, which OnBeginDragLight or AddPointToShap must have filled
        // first.
        Vector3[] lineVertices = GetLineVertices(m_lightPoints);

        BuildPointMesh(m_lightPoints, m_PointDefaultColor);
        if (SystemInfo.supportsGeometryShaders)
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        else
        {
            m_lines.sharedMesh.vertices = lineVertices;
        }
        m_lines.sharedMesh.RecalculateBounds();
    }
    #endregion
    #region 寻路路径
    /// <summary>
    /// 生成路径点
    /// </summary>
    /// <param name="drawType"></param>
    public void BuildPathPoint(EDrawPathType drawType)
    {
        // The meshes are cleared first, so a missing or empty graph list leaves nothing drawn.
        ClearAllMesh();
        if (m_aStartPath == null
            || m_aStartPath.graphs == null
            || m_aStartPath.graphs.Length == 0)
        {
            return;
        }
        BuildSetPointAndLinePosInfo(m_aStartPath.transform);
        // Every graph is rescanned on each call before its nodes are read, so the dots follow the
        // current scene.
        m_aStartPath.Scan();
        CurPathDrawType = drawType;
        // None matches no case, so the cleared meshes stay empty.
        switch (drawType)
        {
            case EDrawPathType.CanMove:
                BuildCanMovePathPoint();
                break;
            case EDrawPathType.AllGird:
                BuildAllPathPoint();
                break;
            case EDrawPathType.GirdAndMove:
                BuildGridAndMovePoint();
                break;
        }
    }

    public void BuildCanMovePathPoint()
    {
        List<Vector3> pathPoints = new List<Vector3>();
        // GetNodes calls the delegate once for each node. Each node position is cast to a world
        // vector and then moved into the point mesh's local frame, so it sits correctly under that
        // transform.
        m_aStartPath.data.GetNodes(delegate (GraphNode pathNode)
        {
            if (pathNode.Walkable)
            {
                Vector3 worldPos = (Vector3)pathNode.position;
                worldPos = m_points.transform.InverseTransformPoint(worldPos);
                pathPoints.Add(worldPos);
            }
        });

        Vector3[] pointVertices = pathPoints.ToArray();
        // When called through BuildPathPoint, an empty result is logged and leaves the point mesh
        // empty, because ClearAllMesh already ran.
        if (pointVertices.Length == 0)
        {
            Debug.LogError("当前路径无可用节点");
            return;
        }

        BuildPointMesh(pointVertices, m_PathPointMove);
    }
    public void BuildAllPathPoint()
    {
        List<Vector3> pathPoints = new List<Vector3>();
        m_aStartPath.data.GetNodes(delegate (GraphNode pathNode)
        {
            Vector3 worldPos = (Vector3)pathNode.position;
            worldPos = m_points.transform.InverseTransformPoint(worldPos);
            pathPoints.Add(worldPos);
        });

        Vector3[] pointVertices = pathPoints.ToArray();
        if (pointVertices.Length == 0)
        {
            Debug.LogError("当前路径无可用节点");
            return;
        }

        BuildPointMesh(pointVertices, m_PathAllMode);
    }
    public void BuildGridAndMovePoint()
    {
        List<Vector3> pathPoints = new List<Vector3>();
        // The colour is added in the same delegate call as the position, so colour i always
        // belongs to node i.
        List<Color> pathPointsColor = new List<Color>();
        m_aStartPath.data.GetNodes(delegate (GraphNode pathNode)
        {
            Vector3 worldPos = (Vector3)pathNode.position;
            worldPos = m_points.transform.InverseTransformPoint(worldPos);
            pathPoints.Add(worldPos);
            if (pathNode.Walkable)
            {
                pathPointsColor.Add(m_PathPointMove);
            }
            else
            {
                pathPointsColor.Add(m_PathPointBreak);
            }
        });

        Vector3[] pointVertices = pathPoints.ToArray();
        Color[] pointPosColor = pathPointsColor.ToArray();
        if (pointVertices.Length == 0)
        {
            Debug.LogError("当前路径无可用节点");
            return;
        }

        BuildPointMesh(pointVertices, pointPosColor);
    }
    #endregion
    /// <summary>
    /// With geometry shader support the mesh stores one vertex per point with point topology.
    /// Otherwise GraphicsUtility.CreatePointBillboardMesh fills the mesh from the same points,
    /// indices and colours. In both cases the previous contents are cleared first.
    /// </summary>
    public void BuildPointMesh(Vector3[] vertices, Color pointColor)
    {
        int cnt = vertices.Length;
        int[] indices = GetIndices(cnt);
        Color[] lineColor = GetColorArray(cnt, pointColor);

        m_points.sharedMesh.Clear();
        m_points.sharedMesh.subMeshCount = 1;
        m_points.sharedMesh.name = "ShapToolPointVertices";
        if (SystemInfo.supportsGeometryShaders)
        {
            m_points.sharedMesh.vertices = vertices;
            m_points.sharedMesh.SetIndices(indices, MeshTopology.Points, 0);

            m_points.sharedMesh.colors = lineColor;
        }
        else
        {
            GraphicsUtility.CreatePointBillboardMesh(vertices, indices, lineColor, m_points.sharedMesh);
        }
        m_points.sharedMesh.RecalculateBounds();
    }
    /// <summary>
    /// Same as the single-colour overload but takes one colour per vertex, so the array needs as
    /// many entries as vertices.
    /// </summary>
    public void BuildPointMesh(Vector3[] vertices, Color[] pointColorArray)
    {
        int cnt = vertices.Length;
        int[] indices = GetIndices(cnt);

        m_points.sharedMesh.Clear();
        m_points.sharedMesh.subMeshCount = 1;
        m_points.sharedMesh.name = "ShapToolPointVertices";
        if (SystemInfo.supportsGeometryShaders)
        {
            m_points.sharedMesh.vertices = vertices;
            m_points.sharedMesh.SetIndices(indices, MeshTopology.Points, 0);

            m_points.sharedMesh.colors = pointColorArray;
        }
        else
        {
            GraphicsUtility.CreatePointBillboardMesh(vertices, indices, pointColorArray, m_points.sharedMesh);
        }
        m_points.sharedMesh.RecalculateBounds();
    }

    /// <summary>
    /// Places both child meshes at the component's position and rotation but leaves their scale
    /// alone. The lossy scale is stored instead, and the builders multiply it into the vertex data.
    /// </summary>
    private void BuildSetPointAndLinePosInfo(Transform componentTrs)
    {
        m_position = componentTrs.position;
        m_rotation = componentTrs.rotation;
        m_localScale = componentTrs.lossyScale;
        m_lines.transform.position = m_position;
        m_lines.transform.rotation = m_rotation;
        m_points.transform.position = m_position;
        m_points.transform.rotation = m_rotation;
    }
    /// <summary>
    /// Returns the corners in the order (+x,+y), (-x,+y), (-x,-y), (+x,-y), all at the center's z.
    /// With center (0,0,0) and extents (1,2,0) they are (1,2), (-1,2), (-1,-2), (1,-2).
    /// </summary>
    private Vector3[] GetBoxVertices(Vector3 centerPos, Vector3 extents)
    {
        return new Vector3[]
        {
            centerPos + new Vector3(extents.x, extents.y, 0),
            centerPos + new Vector3(-extents.x, extents.y, 0),
            centerPos + new Vector3(-extents.x, -extents.y, 0),
            centerPos + new Vector3(extents.x, -extents.y, 0),
        };
    }
    /// <summary>
    /// Turns a closed polygon into line-list pairs, one pair per edge, with the last edge wrapping
    /// back to the first point. For points a, b, c the result is a, b, b, c, c, a; an empty array
    /// gives an empty result.
    /// </summary>
    private Vector3[] GetLineVertices(Vector3[] pointArray)
    {
        //这里处理一下,先用线的连接方式
        Vector3[] lineVertices = new Vector3[pointArray.Length * 2];
        int index = 0;
        for (int i = 0; i < pointArray.Length; ++i)
        {
            lineVertices[index] = pointArray[i];
            if (i == (pointArray.Length - 1))
            {
                lineVertices[index + 1] = pointArray[0];
                index += 2;
                continue;
            }
            else
            {
                lineVertices[index + 1] = pointArray[i + 1];
                index += 2;
            }
        }
        return lineVertices;
    }
    /// <summary>
    /// Identity indices 0 to maxCount - 1, so each vertex is used once, in order.
    /// </summary>
    private int[] GetIndices(int maxCount)
    {
        int[] indices = new int[maxCount];
        for (int i = 0; i < maxCount; i++)
        {
            indices[i] = i;
        }
        return indices;
    }
    private Color[] GetColorArray(int maxCount, Color drawColor)
    {
        Color[] boarderColor = new Color[maxCount];
        for (int i = 0; i < boarderColor.Length; i++)
        {
            boarderColor[i] = drawColor;
        }
        return boarderColor;
    }

    /// <summary>
    /// Unlike points, lines always use a plain line-topology mesh whatever the shader support. Line
    /// vertex i therefore stays the edge data that PickEdge and GetOffset read back.
    /// </summary>
    private void BuildLineMesh(string meshName, Vector3[] meshVertices, int[] meshIndices, Color[] meshColor)
    {
        m_lines.sharedMesh.Clear();
        m_lines.sharedMesh.subMeshCount = 1;
        m_lines.sharedMesh.name = meshName;
        m_lines.sharedMesh.vertices = meshVertices;
        m_lines.sharedMesh.SetIndices(meshIndices, MeshTopology.Lines, 0);
        m_lines.sharedMesh.colors = meshColor;
        m_lines.sharedMesh.RecalculateBounds();
    }
    #region 操作事件
    protected override void UpdateOverride()
    {
        // Hover selection freezes while dragging, so the indices chosen in OnBeginDrag stay fixed.
        // It also pauses while the camera is being navigated or the pointer is outside this
        // window.
        if (IsDragging)
        {
            return;
        }

        if (Editor.Tools.IsViewing)
        {
            return;
        }

        if (!Window.IsPointerOver)
        {
            return;
        }
        // Picking runs every frame the pointer is over the window, so hovering alone moves the
        // highlight.
        if (CheckUpdataSelectInfo())
        {
            SelectPointOrEdge();
        }
        if (Input.GetKeyDown(DeleteKeyCode))
        {
            DeletPointToShap();
        }
    }

    /// <summary>
    /// Returns false only for A* graphs shown in AllGird or GirdAndMove mode. Every other shape,
    /// and the CanMove mode, allows picking.
    /// </summary>
    private bool CheckUpdataSelectInfo()
    {
        bool state = true;
        if (CurShapType == EShapType.AStar)
        {
            if (CurPathDrawType == EDrawPathType.AllGird ||
             CurPathDrawType == EDrawPathType.GirdAndMove)
            {
                state = false;
            }
        }
        return state;
    }
    protected override bool OnBeginDrag()
    {
        if (!base.OnBeginDrag())
        {
            return false;
        }
        // The first pass finds a center for the drag plane for each shape. It rejects shapes that
        // cannot be dragged: a box with zero size, A* graphs and None.
        Vector3 centerPos = Vector3.zero;
        switch (CurShapType)
        {
            case EShapType.Box:
                {
                    if (m_boxCol == null || m_boxCol.size == Vector3.zero)
                    {
                        return false;
                    }
                    centerPos = Vector3.Scale(m_boxCol.center, m_localScale);
                }
                break;
            case EShapType.Box2D:
                {
                    // A world-space offset from the transform to the bounds center, later passed
                    // through the line transform's TransformPoint.
                    centerPos = m_box2DCol.bounds.center - m_box2DCol.transform.position;
                }
                break;
            case EShapType.Polygon2D:
                {
                    centerPos = m_polygonCollider2D.bounds.center;
                }
                break;
            case EShapType.Light2D:
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
                    // The light's local bounds are read by reflection. If the field is missing or
                    // the read throws, the transform position is used and the problem is logged.
                    FieldInfo fieldInfo = m_shapLight2D.GetType().GetField("m_LocalBounds", flags);
                    if (fieldInfo != null)
                    {
                        try
                        {
                            Bounds targetValue = (Bounds)fieldInfo.GetValue(m_shapLight2D);
                            centerPos = targetValue.center;
                        }
                        catch (Exception e)
                        {
                            centerPos = m_shapLight2D.transform.position;
                            Debug.LogError(e.Message);
                        }
                    }
                    else
                    {
                        centerPos = m_shapLight2D.transform.position;
                        Debug.Log("未获取到光照属性");
                    }
                }
                break;
            case EShapType.AStar:
                return false;
            default:
                return false;
        }

        // Selection is refreshed here as well as in UpdateOverride, so a drag that starts without
        // a prior hover still gets indices.
        SelectPointOrEdge();
        // The plane's normal is the meshes' forward axis, so every pointer position during the
        // drag lies in the shape's local XY plane. If the pointer ray misses the plane, the drag
        // does not start.
        DragPlane = new Plane(m_lines.transform.forward, m_lines.transform.TransformPoint(centerPos));
        if (!GetPointOnDragPlane(Window.Pointer, out m_beginDragPoint))
        {
            return false;
        }

        bool state = false;
        switch (CurShapType)
        {
            case EShapType.Box:
                state = OnBeginDragBox();
                break;
            case EShapType.Box2D:
                state = OnBeginDragBox2D();
                break;
            case EShapType.Polygon2D:
                state = OnBeginDragPolygon();
                break;
            case EShapType.Light2D:
                state = OnBeginDragLight();
                break;
            default:
                state = false;
                break;
        }

        return state;
    }
    private bool OnBeginDragBox()
    {
        // Edges are checked before points, but SelectPointOrEdge never leaves both indices set at
        // once.
        if (m_selectedEdgeIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_lines.sharedMesh.vertices;
            // The start point is moved into the line mesh's frame because GetOffset and OnDragBox
            // compare it with snapshot vertices in that frame.
            m_beginDragPoint = m_lines.transform.InverseTransformPoint(m_beginDragPoint);
            Vector3 p0, p1;
            m_beginDragOffset = NonZero(GetOffset(m_selectedEdgeIndex, m_beginDragPoint, out p0, out p1));
            // Every point and line is painted in the selection colour for the length of the drag.
            // The next full build restores the default colours.
            SetSelectionColorColors();
            return true;
        }
        else if (m_selectedPointIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_points.sharedMesh.vertices;
            // Indices below the last are corners and resize the box. The last index is the center,
            // which rebuilds from the current component and then moves the object in OnDragBox.
            if (m_selectedPointIndex < m_referencePoints.Length - 1)
            {
                m_beginDragPoint = m_points.transform.InverseTransformPoint(m_beginDragPoint);
                Vector3 p0;
                m_beginDragOffset = NonZero(GetOffset(m_selectedPointIndex, m_beginDragPoint, out p0));
            }
            else
            {
                // Rebuilding resets the mesh transforms to the component's current position, so
                // the move in OnDragBox starts from m_position.
                RecalculateBoundsAndRebuild();
                UpdateConnectedTools();
            }
            SetSelectionColorColors();
            return true;
        }
        return false;
    }
    private bool OnBeginDragPolygon()
    {
        // Grabbing an edge inserts a new point at the grab position, projected onto the edge's
        // line. AddPointToShap then selects that point, so the rest of the same drag moves it.
        if (m_selectedEdgeIndex >= 0)
        {
            m_referencePoints = m_lines.sharedMesh.vertices;
            Vector3 actionPos = m_lines.transform.InverseTransformPoint(m_beginDragPoint);
            Vector3 p0 = m_referencePoints[m_selectedEdgeIndex];
            Vector3 p1 = m_referencePoints[m_selectedEdgeIndex + 1];
            Vector3 actionPoint = NearestPointOnLine(p0, (p1 - p0), actionPos);
            AddPointToShap(actionPoint);
            return true;
        }
        else if (m_selectedPointIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_points.sharedMesh.vertices;
            // Two copies of the same vertices: m_referencePoints holds the start state, while
            // m_polygonPoints is edited every frame.
            m_polygonPoints = m_points.sharedMesh.vertices;
            SetSelectionColorColors();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Follows the same rules as OnBeginDragPolygon, with m_lightPoints as the working copy.
    /// </summary>
    private bool OnBeginDragLight()
    {
        if (m_selectedEdgeIndex >= 0)
        {
            m_referencePoints = m_lines.sharedMesh.vertices;
            Vector3 actionPos = m_lines.transform.InverseTransformPoint(m_beginDragPoint);
            Vector3 p0 = m_referencePoints[m_selectedEdgeIndex];
            Vector3 p1 = m_referencePoints[m_selectedEdgeIndex + 1];
            Vector3 actionPoint = NearestPointOnLine(p0, (p1 - p0), actionPos);
            AddPointToShap(actionPoint);
            return true;
        }
        else if (m_selectedPointIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_points.sharedMesh.vertices;
            m_lightPoints = m_points.sharedMesh.vertices;
            SetSelectionColorColors();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same steps as OnBeginDragBox for a BoxCollider2D. Edges move one side, corners resize
    /// against the opposite corner, and the last point moves the object.
    /// </summary>
    private bool OnBeginDragBox2D()
    {
        if (m_selectedEdgeIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_lines.sharedMesh.vertices;
            m_beginDragPoint = m_lines.transform.InverseTransformPoint(m_beginDragPoint);
            Vector3 p0, p1;
            m_beginDragOffset = NonZero(GetOffset(m_selectedEdgeIndex, m_beginDragPoint, out p0, out p1));
            SetSelectionColorColors();
            return true;
        }
        else if (m_selectedPointIndex >= 0)
        {
            m_referencePositions = ActiveTargets.Select(t => t.position).ToArray();
            m_referencePoints = m_points.sharedMesh.vertices;
            if (m_selectedPointIndex < m_referencePoints.Length - 1)
            {
                m_beginDragPoint = m_points.transform.InverseTransformPoint(m_beginDragPoint);
                Vector3 p0;
                m_beginDragOffset = NonZero(GetOffset(m_selectedPointIndex, m_beginDragPoint, out p0));
            }
            else
            {
                RecalculateBoundsAndRebuild();
                UpdateConnectedTools();
            }
            SetSelectionColorColors();
            return true;
        }
        return false;
    }

    /// <summary>
    /// AStar and None have no handler here; OnBeginDrag already refuses to start them.
    /// </summary>
    protected override void OnDrag()
    {
        base.OnDrag();
        switch (CurShapType)
        {
            case EShapType.Box:
                OnDragBox();
                break;
            case EShapType.Box2D:
                OnDragBox2D();
                break;
            case EShapType.Polygon2D:
                OnDragPolygon();
                break;
            case EShapType.Light2D:
                OnDragLight();
                break;
        }
    }
    private void OnDragBox()
    {
        Vector3 pointOnPlane;
        if (GetPointOnDragPlane(Window.Pointer, out pointOnPlane))
        {
            // The center handle moves the whole object. The meshes and every active target shift
            // by the same world offset, snapped to the grid when snapping is on, while the
            // collider values stay unchanged.
            if (m_selectedPointIndex == m_referencePoints.Length - 1)
            {
                Vector3 posOffset = pointOnPlane - m_beginDragPoint;
                m_points.transform.position = m_position + posOffset;
                m_lines.transform.position = m_position + posOffset;
                if (EffectiveGridUnitSize > 0.001f)
                {
                    // The snap correction is applied to the meshes and also added to posOffset, so
                    // the targets land where the snapped handle is drawn.
                    Vector3 gridOffset = GetGridOffset(EffectiveGridUnitSize, m_points.transform.position);
                    m_points.transform.position += gridOffset;
                    m_lines.transform.position += gridOffset;
                    posOffset += gridOffset;
                }
                for (int i = 0; i < ActiveTargets.Length; ++i)
                {
                    ActiveTargets[i].position = m_referencePositions[i] + posOffset;
                }
            }
            else if (m_selectedPointIndex >= 0)
            {
                // GetOffset returns half the diagonal from the fixed opposite corner to the
                // pointer, so the new center is that corner plus the half-diagonal. Take corners
                // (1,1), (-1,1), (-1,-1), (1,-1) and drag corner 0 from (1,1) to (3,2). This gives
                // half-diagonal (2,1.5), center (1,0.5) and size (4,3) before unscaling.
                pointOnPlane = m_points.transform.InverseTransformPoint(pointOnPlane);
                Vector3 faceDirPoint;
                Vector3 offset = GetOffset(m_selectedPointIndex, pointOnPlane, out faceDirPoint);
                Vector3 newCenterPos = faceDirPoint + offset;
                // The handle meshes are in world-scaled units, so dividing by lossyScale converts
                // them back to the collider's local units.
                m_boxCol.center = new Vector3(newCenterPos.x / m_localScale.x, newCenterPos.y / m_localScale.y, newCenterPos.z / m_localScale.z);
                // offset is a half-extent, so the size is twice its absolute value on x and y.
                // The absolute value keeps the size positive when a corner is dragged past the
                // opposite one. z lies along the drag plane normal, so the box keeps its depth.
                m_boxCol.size = new Vector3(Mathf.Abs(offset.x * 2 / m_localScale.x), Mathf.Abs(offset.y * 2 / m_localScale.y), m_boxCol.size.z);
                UpdateBoxMesh();
            }
            else if (m_selectedEdgeIndex >= 0)
            {
                // GetOffset returns the span from the opposite edge's line to the pointer, so p1 +
                // offset - p0 is the new diagonal and its midpoint is the new center. With corners
                // at ±1, grab the top edge (vertex 0) at (0,1) and move to (0.3,2). That gives p0
                // (-1,-1), p1 (1,-1), offset (0,3), diagonal (2,3) and center (0,0.5).
                pointOnPlane = m_lines.transform.InverseTransformPoint(pointOnPlane);
                Vector3 p0, p1;
                Vector3 offset = GetOffset(m_selectedEdgeIndex, pointOnPlane, out p0, out p1);
                Vector3 newOffset = (p1 + offset - p0);
                Vector3 newCenterPos = (p0 + p1 + offset) * 0.5f;
                m_boxCol.center = new Vector3(newCenterPos.x / m_localScale.x, newCenterPos.y / m_localScale.y, newCenterPos.z / m_localScale.z);
                // z lies along the drag plane normal, so the box keeps its current depth.
                m_boxCol.size = new Vector3(Mathf.Abs(newOffset.x / m_localScale.x), Mathf.Abs(newOffset.y / m_localScale.y), m_boxCol.size.z);
                UpdateBoxMesh();
            }
            // Runs after every drag step of any kind, so the other tools in the shared list follow
            // this one.
            UpdateConnectedTools();
        }
    }
    private void OnDragPolygon()
    {
        Vector3 pointOnPlane;
        if (GetPointOnDragPlane(Window.Pointer, out pointOnPlane))
        {
            // The world movement since drag start is turned into the point mesh's frame, so the
            // point follows the pointer on a rotated object. The movement is added to the snapshot
            // rather than the last position, so nothing drifts.
            Vector3 posOffset = m_points.transform.InverseTransformVector(pointOnPlane - m_beginDragPoint);
            if (m_selectedPointIndex >= 0)
            {
                m_polygonPoints[m_selectedPointIndex] = m_referencePoints[m_selectedPointIndex] + posOffset;
                UpdatePolygonMesh();
                // Only the dragged index changes. The collider's points are read, one entry is
                // replaced, and the array is assigned back to the collider.
                Vector2[] polygonPoints = m_polygonCollider2D.points;
                Vector3 actionPoint = m_referencePoints[m_selectedPointIndex] + posOffset;
                // The displayed point is divided by the scale to write it back in the collider's
                // local units.
                actionPoint.x /= m_localScale.x;
                actionPoint.y /= m_localScale.y;
                polygonPoints[m_selectedPointIndex] = actionPoint;
                m_polygonCollider2D.points = polygonPoints;
            }
        }
    }
    private void OnDragLight()
    {
        Vector3 pointOnPlane;
        if (GetPointOnDragPlane(Window.Pointer, out pointOnPlane))
        {
            Vector3 posOffset = m_points.transform.InverseTransformVector(pointOnPlane - m_beginDragPoint);
            if (m_selectedPointIndex >= 0)
            {
                m_lightPoints[m_selectedPointIndex] = m_referencePoints[m_selectedPointIndex] + posOffset;
                UpdateLightMesh();
                // After each step the path goes through the reflected SetShapePath and
                // MarkForUpdate, so the light's shape follows the drag.
                object[] disp = { m_lightPoints };
                m_lightSetShapFunc.Invoke(m_shapLight2D, disp);
                m_lightMarkForFunc.Invoke(m_shapLight2D, null);
            }
        }
    }
    private void OnDragBox2D()
    {
        Vector3 pointOnPlane;
        if (GetPointOnDragPlane(Window.Pointer, out pointOnPlane))
        {
            if (m_selectedPointIndex == m_referencePoints.Length - 1)
            {
                Vector3 posOffset = pointOnPlane - m_beginDragPoint;
                m_points.transform.position = m_position + posOffset;
                m_lines.transform.position = m_position + posOffset;
                if (EffectiveGridUnitSize > 0.001f)
                {
                    Vector3 gridOffset = GetGridOffset(EffectiveGridUnitSize, m_points.transform.position);
                    m_points.transform.position += gridOffset;
                    m_lines.transform.position += gridOffset;
                    posOffset += gridOffset;
                }
                for (int i = 0; i < ActiveTargets.Length; ++i)
                {
                    ActiveTargets[i].position = m_referencePositions[i] + posOffset;
                }
            }
            else if (m_selectedPointIndex >= 0)
            {
                pointOnPlane = m_points.transform.InverseTransformPoint(pointOnPlane);
                Vector3 faceDirPoint;
                Vector3 offset = GetOffset(m_selectedPointIndex, pointOnPlane, out faceDirPoint);
                Vector3 newCenterPos = faceDirPoint + offset;
                // z is set to zero because BoxCollider2D offset and size are two-dimensional; the
                // Vector3 is narrowed to a Vector2 on assignment.
                newCenterPos = new Vector3(newCenterPos.x / m_localScale.x, newCenterPos.y / m_localScale.y, 0);
                m_box2DCol.offset = newCenterPos;
                m_box2DCol.size = new Vector3(Mathf.Abs(offset.x) * 2 / m_localScale.x, Mathf.Abs(offset.y) * 2 / m_localScale.y, 0);
                Update2DBoxMesh();
            }
            else if (m_selectedEdgeIndex >= 0)
            {
                pointOnPlane = m_lines.transform.InverseTransformPoint(pointOnPlane);
                Vector3 p0, p1;
                Vector3 offset = GetOffset(m_selectedEdgeIndex, pointOnPlane, out p0, out p1);
                Vector3 newOffset = (p1 + offset - p0);
                Vector3 newCenterPos = (p0 + p1 + offset) * 0.5f;
                m_box2DCol.offset = new Vector3(newCenterPos.x / m_localScale.x, newCenterPos.y / m_localScale.y, 0);
                newOffset.z = 0;
                m_box2DCol.size = new Vector3(Mathf.Abs(newOffset.x) / m_localScale.x, Mathf.Abs(newOffset.y) / m_localScale.y, 0);
                Update2DBoxMesh();
            }
            UpdateConnectedTools();
        }
    }

    protected override void OnDrop()
    {
        base.OnDrop();
        // Reassigning the targets from RealTargets and dropping the drag arrays means the next
        // drag starts from fresh mesh data.
        Targets = RealTargets;
        m_referencePoints = null;
        m_referencePositions = null;
        m_lightPoints = null;
        m_polygonPoints = null;
    }
    #endregion
    #region 选择，增加，删除事件
    private void SelectPointOrEdge()
    {
        if (m_points.sharedMesh.vertexCount == 0)
        {
            return;
        }
        Vector3[] vertices = m_points.sharedMesh.vertices;
        PickResult res = PickPoint(vertices);
        // Point and edge distances are both squared screen distances. Scaling the point distance
        // by 0.1 biases picking toward corner points when a point and an edge are both near the
        // pointer.
        res.Distance *= 0.1f;
        Vector3[] linesVertices = m_lines.sharedMesh.vertices;
        PickResult edgeRes = PickEdge(linesVertices);

        // When neither a point nor an edge is in range, the point result still wins, because 0.1
        // times the threshold is below the full threshold. Its index is -1, so moving the pointer
        // away clears any selection.
        if (res.Distance < edgeRes.Distance)
        {
            if (m_selectedEdgeIndex != -1)
            {
                // Both vertices of the old edge go back to white. The partner is the next vertex
                // for an even index and the previous one for an odd index.
                Color[] linesColors = m_lines.sharedMesh.colors;
                Color color = Color.white;
                linesColors[m_selectedEdgeIndex] = color;

                if (m_selectedEdgeIndex % 2 == 0)
                {
                    linesColors[m_selectedEdgeIndex + 1] = color;
                }
                else
                {
                    linesColors[m_selectedEdgeIndex - 1] = color;
                }
                m_lines.sharedMesh.colors = linesColors;
                m_selectedEdgeIndex = -1;
            }

            if (res.Index != m_selectedPointIndex)
            {
                Color[] colors = m_points.sharedMesh.colors;
                // Without geometry shader support the point colours are left unchanged but the
                // index still updates. A deselected point turns green, or the walkable colour for
                // A* nodes.
                if (m_selectedPointIndex >= 0 && SystemInfo.supportsGeometryShaders)
                {
                    if (CurShapType == EShapType.AStar)
                    {
                        colors[m_selectedPointIndex] = m_PathPointMove;
                    }
                    else
                    {
                        colors[m_selectedPointIndex] = Color.green;
                    }
                }

                m_selectedPointIndex = res.Index;
                if (m_selectedPointIndex >= 0 && SystemInfo.supportsGeometryShaders)
                {
                    colors[m_selectedPointIndex] = Color.cyan;
                }
                m_points.sharedMesh.colors = colors;
            }
        }
        else if (edgeRes.Distance < res.Distance)
        {
            if (m_selectedPointIndex != -1)
            {
                Color[] colors = m_points.sharedMesh.colors;
                if (SystemInfo.supportsGeometryShaders)
                {
                    if (CurShapType == EShapType.AStar)
                    {
                        colors[m_selectedPointIndex] = m_PathPointMove;
                    }
                    else
                    {
                        colors[m_selectedPointIndex] = Color.green;
                    }
                }

                m_points.sharedMesh.colors = colors;
                m_selectedPointIndex = -1;
            }

            if (edgeRes.Index != m_selectedEdgeIndex)
            {
                Color[] colors = m_lines.sharedMesh.colors;
                if (m_selectedEdgeIndex >= 0)
                {
                    Color color = Color.white;
                    colors[m_selectedEdgeIndex] = color;
                    if (m_selectedEdgeIndex % 2 == 0)
                    {
                        colors[m_selectedEdgeIndex + 1] = color;
                    }
                    else
                    {
                        colors[m_selectedEdgeIndex - 1] = color;
                    }
                }

                m_selectedEdgeIndex = edgeRes.Index;
                if (m_selectedEdgeIndex >= 0)
                {
                    Color color = Color.yellow;
                    colors[m_selectedEdgeIndex] = color;
                    if (m_selectedEdgeIndex % 2 == 0)
                    {
                        colors[m_selectedEdgeIndex + 1] = color;
                    }
                    else
                    {
                        colors[m_selectedEdgeIndex - 1] = color;
                    }
                }
                m_lines.sharedMesh.colors = colors;
            }
        }
    }

    private void SetSelectionColorColors()
    {
        Color[] colors = m_points.sharedMesh.colors;
        for (int i = 0; i < colors.Length; ++i)
        {
            colors[i] = Appearance.Colors.SelectionColor;
        }
        m_points.sharedMesh.colors = colors;

        colors = m_lines.sharedMesh.colors;
        for (int i = 0; i < colors.Length; ++i)
        {
            colors[i] = Appearance.Colors.SelectionColor;
        }
        m_lines.sharedMesh.colors = colors;
    }

    private void UpdateConnectedTools()
    {
        for (int i = 0; i < m_connectedTools.Count; ++i)
        {
            RTE_ShapEditorTool tool = m_connectedTools[i];
            if (tool != this)
            {
                tool.m_lines.transform.position = m_lines.transform.position;
                tool.m_points.transform.position = m_points.transform.position;
            }
        }
    }
    private void AddPointToShap(Vector3 addPoint)
    {
        if (m_selectedEdgeIndex < 0)
        {
            return;
        }

        // The edge starting at line vertex 2k runs from point k to point k + 1, so the new point
        // goes at index k + 1. For a triangle, edge vertex 4 (point 2 to point 0) inserts at 3, so
        // the point is appended between the last and first points of the loop.
        int insertIndex = m_selectedEdgeIndex / 2;
        insertIndex += 1;
        Vector3[] pointVertices = m_points.sharedMesh.vertices;
        if (insertIndex > pointVertices.Length)
        {
            Debug.LogError("目标下标:" + insertIndex + " 顶点数量:" + pointVertices.Length + " 选中边的下标: " + m_selectedEdgeIndex);
            return;
        }
        List<Vector3> listPoint = pointVertices.ToList();
        listPoint.Insert(insertIndex, addPoint);
        Vector3[] newPointVertices = listPoint.ToArray();
        Vector2[] newPolygonPointVertices = new Vector2[newPointVertices.Length];
        for (int i = 0; i < newPointVertices.Length; i++)
        {
            // Only x and y are kept for the collider, divided by the scale the points are shown
            // with.
            newPolygonPointVertices[i] = new Vector2(newPointVertices[i].x / m_localScale.x, newPointVertices[i].y / m_localScale.y);
        }
        Vector3[] lineVertices = GetLineVertices(newPointVertices);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);

        BuildPointMesh(newPointVertices, m_PointDefaultColor);
        // The collider receives the scaled-down 2D points and a light receives the mesh points
        // unchanged. The snapshots are also replaced, so a drag that continues from here uses the
        // new point count.
        if (CurShapType == EShapType.Polygon2D)
        {
            m_polygonCollider2D.points = newPolygonPointVertices;
            m_polygonPoints = m_points.sharedMesh.vertices;
        }
        else if (CurShapType == EShapType.Light2D)
        {
            m_lightPoints = m_points.sharedMesh.vertices;
            object[] disp = { m_lightPoints };
            m_lightSetShapFunc.Invoke(m_shapLight2D, disp);
            m_lightMarkForFunc.Invoke(m_shapLight2D, null);
        }
        m_referencePoints = m_points.sharedMesh.vertices;
        BuildLineMesh("AddRedrawToolLines", lineVertices, lineIndices, linePointArray);
        // The new point becomes the selection, so the same drag can move it.
        m_selectedPointIndex = insertIndex;
        m_selectedEdgeIndex = -1;
    }
    private void DeletPointToShap()
    {
        if (m_selectedPointIndex < 0)
        {
            return;
        }
        Vector3[] pointVertices = m_points.sharedMesh.vertices;
        // Shapes must keep at least three points, so deletion needs four or more. Boxes and A*
        // graphs never delete.
        if (pointVertices.Length <= 3)
        {
            return;
        }
        if (CurShapType == EShapType.Box ||
            CurShapType == EShapType.Box2D ||
            CurShapType == EShapType.AStar)
        {
            return;
        }
        List<Vector3> listPoint = new List<Vector3>();
        for (int i = 0; i < pointVertices.Length; i++)
        {
            if (i == m_selectedPointIndex)
            {
                continue;
            }
            listPoint.Add(pointVertices[i]);
        }
        Vector2[] newPolygonPointVertices = new Vector2[listPoint.Count];
        for (int i = 0; i < listPoint.Count; i++)
        {
            newPolygonPointVertices[i] = new Vector2(listPoint[i].x / m_localScale.x, listPoint[i].y / m_localScale.y);
        }
        Vector3[] newPointVertices = listPoint.ToArray();
        Vector3[] lineVertices = GetLineVertices(newPointVertices);
        int[] lineIndices = GetIndices(lineVertices.Length);
        Color[] linePointArray = GetColorArray(lineVertices.Length, m_lineDefaultColor);

        BuildPointMesh(newPointVertices, m_PointDefaultColor);
        BuildLineMesh("DeleteRedrawToolLines", lineVertices, lineIndices, linePointArray);

        // Any type other than Polygon2D that reaches this point is handled as a light.
        if (CurShapType == EShapType.Polygon2D)
        {
            m_polygonCollider2D.points = newPolygonPointVertices;
        }
        else
        {
            m_lightPoints = m_points.sharedMesh.vertices;
            object[] disp = { m_lightPoints };
            m_lightSetShapFunc.Invoke(m_shapLight2D, disp);
            m_lightMarkForFunc.Invoke(m_shapLight2D, null);
        }
        // The selection is cleared because the old index now refers to a different point or lies
        // past the end.
        m_selectedPointIndex = -1;
    }
    #endregion
    /// <summary>
    /// The opposite edge of the four-edge box is 4 vertices away: 0 pairs with 4 and 2 with 6. The
    /// grab offset keeps the edge from jumping to the pointer. The result runs from the pointer's
    /// projection on the opposite edge's line to the pointer, plus that grab offset.
    /// </summary>
    private Vector3 GetOffset(int selectedEdgeIndex, Vector3 pointOnPlane, out Vector3 p0, out Vector3 p1)
    {
        int oppositeEdgeIndex = selectedEdgeIndex + 4;
        if (oppositeEdgeIndex >= 7)
        {
            oppositeEdgeIndex = selectedEdgeIndex - 4;
        }

        p0 = m_referencePoints[oppositeEdgeIndex];
        p1 = m_referencePoints[oppositeEdgeIndex + 1];
        Vector3 p0Selected = m_referencePoints[selectedEdgeIndex];
        Vector3 p1Selected = Vector3.zero;
        if (selectedEdgeIndex % 2 == 0)
        {
            p1Selected = m_referencePoints[selectedEdgeIndex + 1];
        }
        else
        {
            p1Selected = m_referencePoints[selectedEdgeIndex - 1];
        }

        Vector3 nearestPointOnOppositeEdge = NearestPointOnLine(p0, p1 - p0, pointOnPlane);
        Vector3 offset = NearestPointOnLine(p0Selected, p1Selected - p0Selected, m_beginDragPoint) - m_beginDragPoint;

        return pointOnPlane + offset - nearestPointOnOppositeEdge;
    }
    private Vector3 GetOffset(int selectedPointIndex, Vector3 pointOnPlane, out Vector3 refPoint)
    {
        // The opposite corner in the four-corner layout is (i + 2) % 4, so 0 pairs with 2 and 1
        // with 3. The grab offset is taken at m_selectedPointIndex, which every caller also passes
        // as the argument. Halving gives the half-diagonal, which is both half the new size and
        // the step from the opposite corner to the new center.
        refPoint = m_referencePoints[(selectedPointIndex + 2) % 4];
        Vector3 offset = m_referencePoints[m_selectedPointIndex] - m_beginDragPoint;
        return (pointOnPlane + offset - refPoint) * 0.5f;
    }
    /// <summary>
    /// Replaces each component that is approximately zero with 1e-9 and leaves the rest, so (0, 2,
    /// 0) becomes (1e-9, 2, 1e-9). The drag-begin offsets are stored through it.
    /// </summary>
    private Vector3 NonZero(Vector3 v)
    {
        if (Mathf.Approximately(v.x, 0))
        {
            v.x = 1e-9f;
        }
        if (Mathf.Approximately(v.y, 0))
        {
            v.y = 1e-9f;
        }
        if (Mathf.Approximately(v.z, 0))
        {
            v.z = 1e-9f;
        }
        return v;
    }
    /// <summary>
    /// 获取点
    /// </summary>
    /// <param name="points"></param>
    /// <param name="maxDistance"></param>
    /// <returns></returns>
    private PickResult PickPoint(Vector3[] points, float maxDistance = 20.0f)
    {
        // The 20-pixel default threshold is scaled by the appearance selection margin. With a
        // margin of 1, a point counts only within 20 pixels, squared to 400.
        maxDistance *= Appearance.SelectionMargin;

        int minIndex = -1;
        // PickPoint compares squared distances, so the threshold is squared too.
        float minDistance = maxDistance * maxDistance;

        Vector3 screenPoint = Window.Pointer.ScreenPoint;

        for (int i = 0; i < points.Length; ++i)
        {
            Vector3 p = points[i];
            // Vertices are mapped to world space by the point mesh transform and then to the
            // screen; only screen x and y are compared.
            p = m_points.transform.transform.TransformPoint(p);
            p = Window.Camera.WorldToScreenPoint(p);
            p.z = screenPoint.z;

            float distance = ((Vector2)p - (Vector2)screenPoint).sqrMagnitude;

            if (distance < minDistance)
            {
                minIndex = i;
                minDistance = distance;
            }
        }

        // With no point in range, Index is -1 and Distance stays the squared threshold, which
        // SelectPointOrEdge then compares.
        return new PickResult(minIndex, minDistance);
    }
    private PickResult PickEdge(Vector3[] points, float maxDistance = 20.0f)
    {
        maxDistance *= Appearance.SelectionMargin;

        int minIndex = -1;
        float minDistance = maxDistance * maxDistance;
        Vector3 screenPoint = Window.Pointer.ScreenPoint;

        // Vertices are read in pairs, so the returned index is the first vertex of an edge and
        // always even.
        for (int i = 0; i < points.Length; i += 2)
        {
            Vector3 p0 = points[i];
            Vector3 p1 = points[i + 1];
            TryPickEdge(p0, p1, screenPoint, i, ref minDistance, ref minIndex);
        }
        return new PickResult(minIndex, minDistance);
    }

    private void TryPickEdge(Vector3 p0, Vector3 p1, Vector3 screenPoint, int i, ref float minDistance, ref int minIndex)
    {
        // Line vertices are transformed with the point mesh transform. This matches because both
        // child transforms are always given the same position and rotation.
        p0 = m_points.transform.transform.TransformPoint(p0);
        p1 = m_points.transform.transform.TransformPoint(p1);
        p0 = Window.Camera.WorldToScreenPoint(p0);
        p1 = Window.Camera.WorldToScreenPoint(p1);
        p0.z = p1.z = screenPoint.z;
        Vector3 p = NearestPointOnSegment(p0, p1, screenPoint);
        float distance = (p - screenPoint).sqrMagnitude;
        if (distance < minDistance)
        {
            minIndex = i;
            minDistance = distance;
        }
    }
    /// <summary>
    /// Projects onto the segment and clamps to its ends. For origin (0,0), end (10,0) and point
    /// (15,3), t = 15 is clamped to 10, giving (10,0). A zero-length segment normalises to a zero
    /// direction and returns the origin.
    /// </summary>
    private Vector2 NearestPointOnSegment(Vector2 origin, Vector2 end, Vector2 point)
    {
        Vector2 d = end - origin;
        float magnitude = d.magnitude;
        d.Normalize();

        float t = Vector2.Dot((point - origin), d);
        t = Mathf.Clamp(t, 0, magnitude);

        return origin + d * t;
    }
    /// <summary>
    /// Projects onto the infinite line through linePnt without clamping, so a point inserted by an
    /// edge grab can land beyond the edge's ends.
    /// </summary>
    public Vector3 NearestPointOnLine(Vector3 linePnt, Vector3 lineDir, Vector3 pnt)
    {
        lineDir.Normalize();
        float distance = Vector3.Dot(pnt - linePnt, lineDir);
        return linePnt + lineDir * distance;
    }
    /// <summary>
    /// Index -1 means nothing was in range; Distance is a squared screen distance in pixels.
    /// </summary>
    private struct PickResult
    {
        public int Index;
        public float Distance;
        public PickResult(int index, float distance)
        {
            Index = index;
            Distance = distance;
        }
    }
}
