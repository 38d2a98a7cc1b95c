// Stand-in for UnityEngine's Transform and RectTransform (Unity engine): hierarchy and parent-child composition of poses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform m_Parent;
        internal Vector3 m_LocalPosition = Vector3.zero, m_LocalScale = Vector3.one;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3? eulerHint;

        internal virtual Vector3 LocalPos { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException here, while Unity throws
        /// UnityException with "Transform child out of bounds".
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            SceneData scene = root.gameObject.m_Scene;
            if (m_Parent != null) m_Parent.children.Remove(this); else gameObject.MoveToScene(null);
            m_Parent = p;
            if (p != null) p.children.Add(this); else gameObject.MoveToScene(scene);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive && !isActive) gameObject.DeactivateTree();
            else if (!wasActive && isActive) gameObject.ActivateTree();
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) { var roots = gameObject.m_Scene?.roots; if (roots == null) return; roots.Remove(gameObject); roots.Insert(Math.Clamp(index, 0, roots.Count), gameObject); return; }
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(Math.Clamp(index, 0, m_Parent.children.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // ---- pose ----
        public Vector3 localPosition { get { return LocalPos; } set { LocalPos = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; eulerHint = null; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles
        {
            get { return eulerHint ?? m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); eulerHint = value; }
        }
        public Vector3 position
        {
            get { return m_Parent != null ? m_Parent.TransformPoint(LocalPos) : LocalPos; }
            set { LocalPos = m_Parent != null ? m_Parent.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return m_Parent != null ? m_Parent.rotation * m_LocalRotation : m_LocalRotation; }
            set { localRotation = m_Parent != null ? Quaternion.Inverse(m_Parent.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_Parent != null ? Vector3.Scale(m_Parent.lossyScale, m_LocalScale) : m_LocalScale; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l = LocalPos + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent != null ? m_Parent.TransformPoint(l) : l;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(m_LocalRotation) * ((m_Parent != null ? m_Parent.InverseTransformPoint(p) : p) - LocalPos);
            return new Vector3(Div(l.x, m_LocalScale.x), Div(l.y, m_LocalScale.y), Div(l.z, m_LocalScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        internal void CopyLocal(Transform src)
        {
            m_LocalPosition = src.m_LocalPosition; m_LocalRotation = src.m_LocalRotation; m_LocalScale = src.m_LocalScale; eulerHint = src.eulerHint;
            if (this is RectTransform d && src is RectTransform s)
            { d.anchorMin = s.anchorMin; d.anchorMax = s.anchorMax; d.pivot = s.pivot; d.sizeDelta = s.sizeDelta; d.m_Anchored = s.m_Anchored; }
        }

        // Replaces the object's Transform by this one (AddComponent<RectTransform>).
        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            m_Parent = old.m_Parent;
            if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(old)] = this;
            foreach (var c in old.children) { c.m_Parent = this; children.Add(c); }
            old.m_Destroyed = true;
        }
    }

    public partial class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f);
        internal Vector3 m_Anchored;

        public Vector2 anchoredPosition { get { return new Vector2(m_Anchored.x, m_Anchored.y); } set { m_Anchored = new Vector3(value.x, value.y, m_Anchored.z); } }

        // A root Canvas is laid out in the screen, its lower left corner at the origin.
        Rect ParentRect
        {
            get
            {
                if (m_Parent is RectTransform p) return p.rect;
                // A root Canvas gets its size from its own anchors and sizeDelta against the
                // screen, while Unity drives a screen-space root canvas's RectTransform to the
                // screen size itself.
                return m_Parent == null && GetComponent<Canvas>() != null ? new Rect(0f, 0f, Screen.width, Screen.height) : new Rect();
            }
        }
        Vector2 ParentSize { get { return ParentRect.size; } }
        Vector2 AnchorRef
        {
            get
            {
                Rect r = ParentRect;
                return new Vector2(r.x + r.width * Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), r.y + r.height * Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
            }
        }
        internal override Vector3 LocalPos
        {
            get { Vector2 a = AnchorRef; return new Vector3(a.x + m_Anchored.x, a.y + m_Anchored.y, m_Anchored.z); }
            set { Vector2 a = AnchorRef; m_Anchored = new Vector3(value.x - a.x, value.y - a.y, value.z); }
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize;
                float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * ps.x, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ps.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get { return new Vector2(m_Anchored.x - sizeDelta.x * pivot.x, m_Anchored.y - sizeDelta.y * pivot.y); }
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += new Vector2(d.x * (1f - pivot.x), d.y * (1f - pivot.y)); }
        }
        public Vector2 offsetMax
        {
            get { return new Vector2(m_Anchored.x + sizeDelta.x * (1f - pivot.x), m_Anchored.y + sizeDelta.y * (1f - pivot.y)); }
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 ps = ParentSize;
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size - (anchorMax.x - anchorMin.x) * ps.x, sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size - (anchorMax.y - anchorMin.y) * ps.y);
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool vertical = edge == Edge.Top || edge == Edge.Bottom, end = edge == Edge.Top || edge == Edge.Right;
            float a = end ? 1f : 0f, pv = vertical ? pivot.y : pivot.x;
            float pos = end ? -inset - size * (1f - pv) : inset + size * pv;
            if (vertical)
            {
                anchorMin = new Vector2(anchorMin.x, a); anchorMax = new Vector2(anchorMax.x, a);
                sizeDelta = new Vector2(sizeDelta.x, size); anchoredPosition = new Vector2(anchoredPosition.x, pos);
            }
            else
            {
                anchorMin = new Vector2(a, anchorMin.y); anchorMax = new Vector2(a, anchorMax.y);
                sizeDelta = new Vector2(size, sizeDelta.y); anchoredPosition = new Vector2(pos, anchoredPosition.y);
            }
        }

        public void GetLocalCorners(Vector3[] c)
        {
            Rect r = rect;
            // A null array, or one with fewer than four elements, throws here, while Unity logs an
            // error and returns.
            c[0] = new Vector3(r.xMin, r.yMin, 0f); c[1] = new Vector3(r.xMin, r.yMax, 0f);
            c[2] = new Vector3(r.xMax, r.yMax, 0f); c[3] = new Vector3(r.xMax, r.yMin, 0f);
        }
        public void GetWorldCorners(Vector3[] c)
        {
            GetLocalCorners(c);
            for (int i = 0; i < 4; i++) c[i] = TransformPoint(c[i]);
        }
    }
}
