// Stand-in for Unity's engine API: UnityEngine.Object (identity, "destroyed equals null", Destroy, Instantiate with
// field copying and reference remapping inside the cloned tree) and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class Object
    {
        static int s_NextId;
        internal int m_InstanceID = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string n) { m_Name = n ?? ""; }
        public int GetInstanceID() { return m_InstanceID; }
        public override int GetHashCode() { return m_InstanceID; }
        public override bool Equals(object o) { return CompareBaseObjects(this, o as Object) && (o is Object || o == null); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) { return CompareBaseObjects(a, b); }
        public static bool operator !=(Object a, Object b) { return !CompareBaseObjects(a, b); }
        public static implicit operator bool(Object o) { return !CompareBaseObjects(o, null); }

        // ---- destruction ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, so any object is destroyed; Unity refuses to
        /// destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            obj.DestroyNow();
        }
        internal virtual void DestroyNow() { m_Destroyed = true; }
        /// <summary>
        /// Here the object's root is marked; Unity applies this only to root GameObjects and warns
        /// about any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        // ---- find ----
        public static T FindObjectOfType<T>() where T : Object { Object[] all = FindObjectsOfType(typeof(T)); return all.Length > 0 ? (T)all[0] : null; }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> res = new List<Object>();
            foreach (GameObject root in EngineLoop.Roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
                {
                    if (type.IsInstanceOfType(t.gameObject)) res.Add(t.gameObject);
                    foreach (Component c in t.gameObject.m_Components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) res.Add(c);
                }
            return res.ToArray();
        }

        // ---- instantiate ----
        public static Object Instantiate(Object original) { return CloneObject(original, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Transform parent) { return CloneObject(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            Transform t = original is GameObject ? ((GameObject)original).transform : original is Component ? ((Component)original).transform : null;
            return instantiateInWorldSpace && t != null ? CloneObject(original, parent, true, t.position, t.rotation) : CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return CloneObject(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return CloneObject(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldSpace) where T : Object { return (T)Instantiate((Object)original, parent, worldSpace); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        static Object CloneObject(Object original, Transform parent, bool setWorld, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null)
            {
                // Objects that belong to no GameObject, except materials, are shallow copies here
                // that share arrays, lists and nested objects with the original; Unity copies an
                // asset's serialized data.
                Object copy = original is Material ? new Material((Material)original) : (Object)original.MemberwiseClone();
                copy.m_InstanceID = ++s_NextId;
                copy.SetName(original.GetName() + "(Clone)");
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(srcGo, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            clone.name = srcGo.name + "(Clone)";
            if (parent != null) clone.transform.AttachTo(parent);
            if (setWorld) { clone.transform.position = pos; clone.transform.rotation = rot; }
            clone.OnBecameLive();
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf; go.layer = src.layer; go.tag = src.tag;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                Component nc;
                if (c is Transform)
                {
                    if (c.GetType() != go.transform.GetType()) go.ReplaceTransform((Transform)Activator.CreateInstance(c.GetType(), true));
                    nc = go.transform;
                    go.transform.CopyFrom((Transform)c);
                }
                else nc = go.AttachComponent((Component)Activator.CreateInstance(c.GetType(), true));
                if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cgo = CloneTree(child.gameObject, map);
                cgo.transform.AttachTo(go.transform);
            }
            return go;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        // Copies serialized state: public and [SerializeField] fields of project classes, every field of the engine's own component
        // types below the bookkeeping base classes.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f, t)) continue;
                    object v; bool ok;
                    v = CloneValue(f.GetValue(src), map, IsEngineType(t), out ok);
                    if (ok) f.SetValue(dst, v);
                }
            }
        }

        static bool IsSerialized(FieldInfo f, Type owner)
        {
            if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (IsEngineType(owner)) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        // What Unity would serialize: engine objects, primitives, strings, enums, structs, [Serializable] classes, arrays and lists of them.
        static bool Storable(Type t, bool engineOwned)
        {
            // Any struct passes here; Unity serializes a custom struct only when it is marked
            // [Serializable].
            if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Storable(t.GetElementType(), engineOwned);
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0], engineOwned);
            return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract && (t.IsSerializable || engineOwned && IsEngineType(t));
        }

        internal static object CloneValue(object v, Dictionary<Object, Object> map, bool engineOwned, out bool ok)
        {
            ok = v == null || Storable(v.GetType(), engineOwned);
            if (v == null || !ok) return null;
            Object uo = v as Object;
            if ((object)uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is UnityEventBase) return ((UnityEventBase)v).CloneFor(map);
            bool eok;
            if (t.IsArray)
            {
                Array a = (Array)v, na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, engineOwned, out eok), i);
                return na;
            }
            if (t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CloneValue(e, map, engineOwned, out eok));
                return nl;
            }
            object copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            // Every field of a nested object is copied here, private or not; Unity copies only its
            // serialized fields.
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object fv = CloneValue(f.GetValue(v), map, engineOwned, out eok);
                    f.SetValue(copy, eok ? fv : (f.FieldType.IsValueType ? f.GetValue(v) : null));
                }
            return copy;
        }
    }
}
