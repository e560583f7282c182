// Stand-in for UnityEngine's Transform (Unity is not here): the parent/child hierarchy and plain positions
// (a child's world position is its parent's plus its local position; rotation and scale are kept, not composed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent == null ? value : value - m_Parent.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;
        public Transform GetChild(int index)
        {
            // A placeholder stands for scene or prefab content: it grows the blank children the code reaches for.
            while (gameObject.m_Placeholder && m_Children.Count <= index)
                new GameObject("Child" + m_Children.Count) { m_Placeholder = true, m_Blank = true }.transform.SetParent(this, false);
            return m_Children[index];
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy != was) Engine.ActivationChanged(gameObject, !was);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.m_Children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 v) => localPosition += v;
        public void Rotate(Vector3 euler) => localRotation = Quaternion.Euler(localRotation.eulerAngles + euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
    }
}
