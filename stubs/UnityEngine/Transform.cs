// Stand-in for the game engine's Transform and RectTransform: position, scale and Euler angles in
// a parent/child tree. Plain: rotation turns no children and moves no points.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        Transform m_parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform value, bool worldPositionStays = true)
        {
            Vector3 position = this.position;
            Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = value;
            if (m_parent != null) m_parent.m_children.Add(this);
            if (worldPositionStays) {
                this.position = position;
                localScale = m_parent == null ? scale : Vector3.Divide(scale, m_parent.lossyScale);
            }
            if (value != null && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return new List<Transform>(m_children).GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(lossyScale, point); }
        public Vector3 InverseTransformPoint(Vector3 point) { return Vector3.Divide(point - position, lossyScale); }
    }

    /// <summary>A UI element's transform; here its position is in screen pixels.</summary>
    public class RectTransform : Transform
    {
    }
}
