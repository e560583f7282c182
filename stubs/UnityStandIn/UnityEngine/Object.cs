// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour (Unity is not here):
// plain objects whose life cycle (Awake/OnEnable/Start/Update/OnDisable, coroutines) is driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get => this is Component c && c.m_GameObject != null ? c.m_GameObject.name : m_Name;
            set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.name = value; else m_Name = value; }
        }

        // Like Unity: a destroyed object compares equal to null and converts to false.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && m_Destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)Engine.Clone(original);
            Transform t = Engine.GameObjectOf(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Engine.GameObjectOf(target);
            // Marks the root of the target's hierarchy, unlike Unity, which keeps only root
            // objects or components on them and just warns when the target sits under a parent.
            if (go != null) go.transform.root.gameObject.m_KeepOnLoad = true;
        }
        public static Object FindObjectOfType(Type type) => Engine.FindLive(type, false);
        public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindLive(typeof(T), false);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;       // a Resources.Load placeholder root: not in the scene
        internal bool m_Placeholder;  // stands for scene/prefab content (or is a clone of it): GetComponent<T> adds a missing T
        internal bool m_KeepOnLoad;
        internal bool m_Blank;        // a blank the wiring made for a scene object (a field's or a child's)
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Engine.AddObject(this, m_Transform);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => m_ActiveSelf;
        // The active flags of this object and its parents (prefab placeholders included).
        internal bool ActiveChain => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.ActiveChain);
        internal bool InScene => !m_Destroyed && !m_Transform.root.gameObject.m_Prefab;
        public bool activeInHierarchy => !m_Destroyed && ActiveChain && InScene;

        public void SetActive(bool value)
        {
            // A destroyed object returns quietly in this stub, unlike Unity, which throws when a
            // destroyed object is used.
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (activeInHierarchy != was) Engine.ActivationChanged(this, !was);
        }

        public Component AddComponent(Type type) => Engine.AddComponent(this, type);
        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            // Unity returns null when no matching component is attached; here a placeholder gets
            // an answer from Engine.AnswerFor instead.
            if (m_Placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Engine.AnswerFor(this, type);
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public static GameObject Find(string name) => Engine.Find(name);
        public static GameObject FindWithTag(string tag) => Engine.FindWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        /// <summary>
        /// Only compares strings here; Unity reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) => m_GameObject.tag == t;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken, m_Started, m_PendingEnable;   // pending: awoken by a scene load, OnEnable to come
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_Awoken && gameObject.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.CallByName(this, methodName, value);
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, co => co.m_Name == methodName);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, co => co == routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, co => co.m_Routine == routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, co => true);
    }
}
