// Stand-in for Unity's engine API: GameObject (name, active state with OnEnable/OnDisable, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        internal bool m_Template;       // prefab asset loaded by Resources: not in the scene, no messages
        internal bool m_Live;           // in the scene: messages are sent
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { m_Live = true; EngineLoop.AddRoot(this); }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) if (t == typeof(RectTransform)) ReplaceTransform(new RectTransform());
            m_Live = true;
            EngineLoop.AddRoot(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        // Detached object: used by Instantiate and the prefab loader, made live afterwards.
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any value is stored; Unity logs an error and keeps the old layer unless the value is
        /// within 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is accepted; Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_Live || m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) EngineLoop.ActivationChanged(this, now);
        }

        internal Component AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }
        internal void ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            t.m_GameObject = this;
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t;
            t.CopyFrom(old);
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            foreach (Transform c in old.m_Children) { c.m_Parent = t; t.m_Children.Add(c); }
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
        }
        // Called once a detached tree is placed in the scene.
        internal void OnBecameLive()
        {
            foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true)) t.gameObject.m_Live = true;
            if (m_Transform.m_Parent == null) EngineLoop.AddRoot(this);
            foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true))
                foreach (Component c in t.gameObject.m_Components.ToArray()) EngineLoop.Register(c);
            if (activeInHierarchy) EngineLoop.ActivationChanged(this, true);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(m_Transform is RectTransform) && type == typeof(RectTransform)) ReplaceTransform(new RectTransform());
                return m_Transform;
            }
            Component c = AttachComponent((Component)Activator.CreateInstance(type, true));
            c.OnAttach();
            if (m_Live)
            {
                EngineLoop.Register(c);
                if (activeInHierarchy) EngineLoop.Awaken(c);
            }
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return m_Transform.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_Transform.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_Transform.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_Transform.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_Transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_Transform.GetComponentInParent<T>(); }

        internal override void DestroyNow() { EngineLoop.DestroyGameObject(this); }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string path = name.TrimStart('/');
            string first = path.Split('/')[0], rest = path.Length > first.Length ? path.Substring(first.Length + 1) : null;
            foreach (GameObject root in EngineLoop.Roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (root.name == first)
                {
                    Transform t = rest == null ? root.transform : root.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (rooted) continue;
                foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
                {
                    if (t.name != first || t == root.transform) continue;
                    Transform r = rest == null ? t : t.Find(rest);
                    if (r != null && r.gameObject.activeInHierarchy) return r.gameObject;
                }
            }
            return null;
        }
    }
}
