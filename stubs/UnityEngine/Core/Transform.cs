// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): holds the hierarchy, sibling order and local/world transforms; a RectTransform keeps its anchors, pivot and size.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        protected Transform() { }
        internal virtual void CopyFrom(Transform t) { m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale; }

        internal virtual Vector3 GetLocalPosition() => m_LocalPosition;
        internal virtual void SetLocalPosition(Vector3 value) => m_LocalPosition = value;
        public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
            set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Vector3 TransformPoint(Vector3 point)
        {
            for (var t = this; t != null; t = t.m_Parent) point = t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, point) + t.localPosition;
            return point;
        }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (m_Parent != null) point = m_Parent.InverseTransformPoint(point);
            point = Quaternion.Inverse(m_LocalRotation) * (point - localPosition);
            return new Vector3(Div(point.x, m_LocalScale.x), Div(point.y, m_LocalScale.y), Div(point.z, m_LocalScale.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 InverseTransformVector(Vector3 vector)
        {
            if (m_Parent != null) vector = m_Parent.InverseTransformVector(vector);
            vector = Quaternion.Inverse(m_LocalRotation) * vector;
            return new Vector3(Div(vector.x, m_LocalScale.x), Div(vector.y, m_LocalScale.y), Div(vector.z, m_LocalScale.z));
        }
        public Matrix4x4 localToWorldMatrix => m_Parent == null ? Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale) : m_Parent.localToWorldMatrix * Matrix4x4.TRS(localPosition, m_LocalRotation, m_LocalScale);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * translation : translation;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        /// <summary>
        /// An index that is still out of range after the template loop, or a negative one, throws
        /// the list's ArgumentOutOfRangeException. Unity throws its own UnityException for a child
        /// index out of bounds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Transform GetChild(int index)
        {
            // A template's unnamed parts that the game's code reaches by index are the prefab's plain children.
            while (index >= m_Children.Count && TemplatePart(this, "GameObject" + m_Children.Count, System.Reflection.Assembly.GetCallingAssembly(), true) != null) { }
            return m_Children[index];
        }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = m_GameObject;
            bool was = go.activeInHierarchy;
            if (!SetParentSilently(p, worldPositionStays)) return;
            if (go.activeInHierarchy != was) Lifecycle.ActivityChanged(go, !was);
        }
        internal bool SetParentSilently(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return false;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name); return false; }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            var go = m_GameObject;
            int scene = root.m_GameObject.m_Scene;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineLoop.s_Roots.Remove(go);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            else if (!go.m_IsAsset) { go.m_Scene = scene; EngineLoop.s_Roots.Add(go); }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            return true;
        }

        /// <summary>
        /// Where a path part is missing, Unity gives null. Here a template object may give back a
        /// matching or newly made part instead, through FindInTemplate or TemplatePart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Transform Find(string n)
        {
            var t = this;
            string last = n.Substring(n.LastIndexOf('/') + 1);
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                var next = t.m_Children.Find(c => c.m_GameObject.m_Name == part);
                if (next == null) return (m_GameObject.m_FromTemplate ? FindInTemplate(last) : null) ?? TemplatePart(t, last, System.Reflection.Assembly.GetCallingAssembly());
                t = next;
            }
            return t;
        }

        // A template stands for a prefab whose hierarchy did not ship: a part the game's code looks up and that is not
        // there yet is the prefab's plain child of that name, made where the path stops.
        static Transform TemplatePart(Transform t, string name, System.Reflection.Assembly caller, bool unnamed = false)
        {
            if (!t.m_GameObject.m_FromTemplate || t.m_GameObject.m_Destroyed || caller == typeof(Object).Assembly || name.Length == 0) return null;
            var found = unnamed ? null : t.FindInTemplate(name);
            if (found != null) return found;
            var child = new GameObject(name, typeof(RectTransform), t.m_GameObject.m_IsAsset) { m_FromTemplate = true };
            child.m_Transform.SetParentSilently(t, false);
            return child.m_Transform;
        }

        // No prefab ships, so a template's children stand flat under the object whose field they fill;
        // a path into the prefab's hierarchy is found by its last part.
        Transform FindInTemplate(string name)
        {
            foreach (var c in m_Children)
                if (c.m_GameObject.m_Name == name) return c;
            foreach (var c in m_Children)
                if (c.FindInTemplate(name) is Transform t) return t;
            return null;
        }
        List<Transform> Siblings => m_Parent?.m_Children;
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? 0;
        public void SetSiblingIndex(int index)
        {
            var list = Siblings;
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        internal bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.m_Parent) if (t == p) return true;
            return false;
        }
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i];
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        Vector2 m_AnchoredPosition, m_SizeDelta = new Vector2(100, 100), m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_Pivot = new Vector2(0.5f, 0.5f);
        RectTransform() { }
        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) { m_AnchoredPosition = r.m_AnchoredPosition; m_SizeDelta = r.m_SizeDelta; m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_Pivot = r.m_Pivot; }
        }

        Vector2 ParentSize => m_Parent is RectTransform p ? p.rect.size : Vector2.zero;
        Vector2 AnchorReference()
        {
            if (!(m_Parent is RectTransform p)) return Vector2.zero;
            var pr = p.rect;
            return new Vector2(pr.x, pr.y) + Vector2.Scale(pr.size, m_AnchorMin + Vector2.Scale(m_AnchorMax - m_AnchorMin, m_Pivot));
        }
        internal override Vector3 GetLocalPosition() { var r = AnchorReference() + m_AnchoredPosition; return new Vector3(r.x, r.y, m_LocalPosition.z); }
        internal override void SetLocalPosition(Vector3 value) { m_AnchoredPosition = (Vector2)value - AnchorReference(); m_LocalPosition = new Vector3(0, 0, value.z); }

        public Vector2 anchoredPosition { get => m_AnchoredPosition; set => m_AnchoredPosition = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(ParentSize, m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            var d = m_SizeDelta;
            d[i] = size - ParentSize[i] * (m_AnchorMax[i] - m_AnchorMin[i]);
            m_SizeDelta = d;
        }
        void GetLocalCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0);
        }
        /// <summary>
        /// A null array, or one with fewer than four slots, throws here. Unity logs an error
        /// instead.
        /// </summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }
    }
}
