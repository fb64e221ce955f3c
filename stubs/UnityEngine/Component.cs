// Stand-in for Unity's engine API: Component and Behaviour (enabled with OnEnable/OnDisable), component lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
        internal override string GetName() { return m_GameObject == null ? "" : m_GameObject.name; }
        internal override void SetName(string n) { if (m_GameObject != null) m_GameObject.name = n; }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        /// <summary>
        /// This stub compares any string, so a tag that was never defined just gives false, whereas
        /// Unity reports an undefined tag as an error.
        /// </summary>
        public bool CompareTag(string t) { return m_GameObject.tag == t; }
        internal override void DestroyNow() { EngineLoop.DestroyComponent(this); }
        // Called when the component is added to an object (by AddComponent or the prefab loader), before any message.
        internal virtual void OnAttach() { }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { List<T> r = new List<T>(); foreach (Component c in m_GameObject.m_Components) if (c is T && !c.m_Destroyed) r.Add((T)(object)c); return r.ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            Collect(transform, type, includeInactive, r, true);
            return r.Count > 0 ? r[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> r = new List<Component>();
            Collect(transform, type, includeInactive, r, false);
            return r.ToArray();
        }
        // Depth first, self before children. Inactive objects are skipped unless asked for (a prefab template counts as active here
        // when its own flags are on, as Unity treats prefab assets).
        static bool Collect(Transform t, Type type, bool includeInactive, List<Component> r, bool firstOnly)
        {
            if (!includeInactive && !IsActiveForSearch(t.gameObject)) return false;
            foreach (Component c in t.gameObject.m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) { r.Add(c); if (firstOnly) return true; }
            foreach (Transform ch in t.m_Children.ToArray()) if (Collect(ch, type, includeInactive, r, firstOnly)) return true;
            return false;
        }
        static bool IsActiveForSearch(GameObject go)
        {
            if (go.m_Live) return go.activeInHierarchy;
            for (Transform t = go.transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false;
            return true;
        }
        public T GetComponentInParent<T>() { T[] all = GetComponentsInParent<T>(false); return all.Length > 0 ? all[0] : default(T); }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                if (!IsActiveForSearch(t.gameObject)) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> r = new List<T>();
            for (Transform t = transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !IsActiveForSearch(t.gameObject)) continue;
                foreach (Component c in t.gameObject.m_Components) if (c is T && !c.m_Destroyed) r.Add((T)(object)c);
            }
            return r.ToArray();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy) EngineLoop.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }
}
