// Stand-in for Unity's engine API: UnityEvent/UnityAction. An event holds persistent calls (target, method, optional argument,
// as a prefab stores them; copied and remapped by Instantiate) and runtime listeners (AddListener; not copied).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool hasArgument;     // static argument (Unity's int/float/string/bool/object modes)
        public object argument;
        public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Listeners = new List<Delegate>();

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { m_PersistentCalls[index].callState = state; }
        public void RemoveAllListeners() { m_Listeners.Clear(); }
        // Used by the prefab loader.
        public void AddPersistentCall(Object target, string methodName, bool hasArgument, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, hasArgument = hasArgument, argument = argument });
        }

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (PersistentCall pc in m_PersistentCalls)
            {
                Object t = pc.target; Object m;
                if ((object)t != null && map != null && map.TryGetValue(t, out m)) t = m;
                e.m_PersistentCalls.Add(new PersistentCall { target = t, methodName = pc.methodName, hasArgument = pc.hasArgument, argument = pc.argument, callState = pc.callState });
            }
            return e;
        }

        protected void InvokeAll(object[] args)
        {
            foreach (PersistentCall pc in m_PersistentCalls.ToArray())
            {
                if (pc.callState == UnityEventCallState.Off || pc.target == null) continue;
                MethodInfo mi = FindMethod(pc.target.GetType(), pc.methodName, pc.hasArgument ? (pc.argument == null ? typeof(object) : pc.argument.GetType()) : (args.Length > 0 ? args[0].GetType() : null));
                if (mi == null) { Debug.LogError("UnityEvent: no method " + pc.methodName + " on " + pc.target.GetType().Name); continue; }
                object[] a = mi.GetParameters().Length == 0 ? null : new object[] { pc.hasArgument ? ConvertArg(pc.argument, mi.GetParameters()[0].ParameterType) : (args.Length > 0 ? args[0] : null) };
                // A failing call is logged and the remaining calls still run; in Unity an
                // exception from a listener leaves Invoke, and the later listeners do not run.
                try { mi.Invoke(pc.target, a); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
            foreach (Delegate d in m_Listeners.ToArray())
            {
                try { d.DynamicInvoke(args); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
        }
        static object ConvertArg(object a, Type t)
        {
            if (a == null || t.IsInstanceOfType(a)) return a;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(a));
            return Convert.ChangeType(a, t);
        }
        /// <summary>
        /// Takes the first method of that name with a fitting parameter count, searching the type
        /// and then its bases; argType is only tested for null, so its type is never compared,
        /// where Unity requires the parameter type to fit the argument.
        /// </summary>
        static MethodInfo FindMethod(Type t, string name, Type argType)
        {
            MethodInfo best = null;
            for (Type bt = t; bt != null; bt = bt.BaseType)
                foreach (MethodInfo mi in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name) continue;
                    int n = mi.GetParameters().Length;
                    if (argType == null && n == 0) return mi;
                    if (argType != null && n == 1) return mi;
                    if (best == null && n <= 1) best = mi;
                }
            return best;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { m_Listeners.RemoveAll(d => d.Equals(call)); }
        public void Invoke() { InvokeAll(new object[0]); }
    }
    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Listeners.RemoveAll(d => d.Equals(call)); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
    [Serializable]
    public abstract class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { m_Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Listeners.RemoveAll(d => d.Equals(call)); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(new object[] { arg0, arg1 }); }
    }
}
