// Stand-in for UnityEngine.Transform: local position, rotation and scale under a parent; world
// values are composed through the parents (scale, then rotation, then position, at each level).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only local values and the parent and child links are stored; each world value is recomputed
    /// by walking the parent chain, and setting one converts it back to local through the parent,
    /// so a change to any ancestor shows at once.
    /// </summary>
    public class Transform : Component
    {
        private Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
        }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = LossyScale();
                AttachTo(value);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.LossyScale();
                m_LocalScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
                gameObject.Activate();
            }
        }

        private Vector3 LossyScale()
        {
            return m_Parent == null ? m_LocalScale : Mul(m_Parent.LossyScale(), m_LocalScale);
        }

        internal Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        // Links the hierarchy only: no world values kept, no messages.
        internal void AttachTo(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        // A child by name, or a descendant by a path "a/b/c".
        public Transform Find(string n)
        {
            // A null name throws NullReferenceException from Split here; Unity throws
            // ArgumentNullException.
            return Find(n.Split('/'), 0);
        }

        private Transform Find(string[] parts, int i)
        {
            if (i == parts.Length) return this;
            foreach (Transform c in m_Children)
            {
                if (c.gameObject.name != parts[i]) continue;
                Transform found = c.Find(parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalPosition + m_LocalRotation * Mul(m_LocalScale, point);
            return m_Parent == null ? p : m_Parent.TransformPoint(p);
        }

        private Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
            p = Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(p.x / m_LocalScale.x, p.y / m_LocalScale.y, p.z / m_LocalScale.z);
        }

        private static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 TransformVector(Vector3 vector)
        {
            Vector3 v = m_LocalRotation * Mul(m_LocalScale, vector);
            return m_Parent == null ? v : m_Parent.TransformVector(v);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude > 0f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }
}
