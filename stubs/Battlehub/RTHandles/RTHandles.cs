// Stand-in for Battlehub RTHandles (BaseHandle, RuntimeSceneComponent, GraphicsUtility): scene-view handles and their targets, without drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class RenderersCache
    {
        private readonly List<Renderer> m_renderers = new List<Renderer>();
        public void Add(Renderer[] renderers, bool isOverlay = false, bool isWireframe = false) { m_renderers.AddRange(renderers); }
        public void Remove(Renderer[] renderers) { m_renderers.RemoveAll(renderers.Contains); }
        public void Refresh() { m_renderers.RemoveAll(r => r == null); }
    }

    public class RTECamera
    {
        public RenderersCache RenderersCache = new RenderersCache();
    }

    public class RTEColors
    {
        public Color SelectionColor = new Color(1, 0.92f, 0.016f);
    }

    public class RTEAppearance
    {
        public float HandleScale = 1;
        public float SelectionMargin = 1;
        public RTEColors Colors = new RTEColors();
    }

    /// <summary>A scene-view handle over the selected transforms; dragging is driven by its subclass.</summary>
    public class BaseHandle : MonoBehaviour
    {
        private Transform[] m_targets = new Transform[0];

        protected IRTE Editor { get { return IOC.Resolve<IRTE>(); } }
        public RuntimeWindow Window;
        protected RTECamera RTECamera;
        protected RTEAppearance Appearance = new RTEAppearance();
        protected bool IsDragging { get; private set; }
        protected Plane DragPlane { get; set; }

        protected virtual Transform[] Targets_Internal
        {
            get { return m_targets; }
            set { m_targets = value ?? new Transform[0]; }
        }

        public Transform[] Targets { get { return Targets_Internal; } set { Targets_Internal = value; } }
        public Transform[] RealTargets { get { return m_targets; } }
        public Transform[] ActiveTargets { get { return m_targets.Where(t => t != null && t.gameObject.activeSelf).ToArray(); } }
        public Transform[] ActiveRealTargets { get { return ActiveTargets; } }

        public virtual float SizeOfGrid { get; set; } = 1;
        protected virtual float CurrentGridUnitSize { get { return SizeOfGrid; } }
        protected float EffectiveGridUnitSize { get { return CurrentGridUnitSize; } }
        /// <summary>
        /// The pivot mode is fixed at Pivot in this stub, whereas Battlehub's handle takes it from
        /// the editor's tool settings, so subclasses here never see Center mode.
        /// </summary>
        protected virtual RuntimePivotMode PivotMode { get { return RuntimePivotMode.Pivot; } }

        protected virtual void Awake()
        {
            if (Window == null) Window = GetComponentInParent<RuntimeWindow>() ?? Editor?.ActiveWindow ?? gameObject.AddComponent<RuntimeWindow>();
        }

        protected virtual void Start() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void Update() { UpdateOverride(); }
        protected virtual void UpdateOverride() { }

        /// <summary>Starts a drag (as a press on the handle does); false if the handle refuses it.</summary>
        public bool BeginDrag() { IsDragging = OnBeginDrag(); return IsDragging; }
        public void Drag() { if (IsDragging) OnDrag(); }
        public void Drop() { if (IsDragging) { IsDragging = false; OnDrop(); } }

        protected virtual bool OnBeginDrag() { return true; }
        protected virtual void OnDrag() { }
        protected virtual void OnDrop() { }

        protected bool GetPointOnDragPlane(Pointer pointer, out Vector3 point)
        {
            point = Vector3.zero;
            Camera cam = Window != null ? Window.Camera : null;
            if (cam == null) return false;
            Ray ray = cam.ScreenPointToRay(pointer.ScreenPoint);
            if (!DragPlane.Raycast(ray, out float distance)) return false;
            point = ray.GetPoint(distance);
            return true;
        }

        protected Vector3 GetGridOffset(float gridSize, Vector3 position)
        {
            Vector3 snapped = new Vector3(Mathf.Round(position.x / gridSize) * gridSize, Mathf.Round(position.y / gridSize) * gridSize, Mathf.Round(position.z / gridSize) * gridSize);
            return snapped - position;
        }
    }

    public interface IRuntimeSceneComponent
    {
        GameObject GameObject { get; }
    }

    /// <summary>The scene view of a window: its shape tool and selection.</summary>
    public class RuntimeSceneComponent : MonoBehaviour, IRuntimeSceneComponent
    {
        public BaseHandle ShapTool;
        public GameObject GameObject { get { return gameObject; } }

        public void TryToClearSelection()
        {
            IRTE rte = IOC.Resolve<IRTE>();
            if (rte != null) rte.Selection.activeObject = null;
        }
    }

    public class RuntimeSceneInput : MonoBehaviour
    {
        public bool SelectGoEnable = true;
    }

    /// <summary>Builds the billboard meshes the handle shaders draw; the stand-in has no renderer, so the meshes are left as they are.</summary>
    public static class GraphicsUtility
    {
        public static void CreatePointBillboardMesh(Vector3[] points, int[] indices, Color color, Mesh mesh) { }
        public static void CreatePointBillboardMesh(Vector3[] points, int[] indices, Color[] colors, Mesh mesh) { }
        public static void UpdatePointBillboardMeshVertices(Vector3[] points, Mesh mesh) { }
    }
}
