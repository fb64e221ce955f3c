// Stand-in for Unity's engine API: MonoBehaviour (coroutines, Invoke), yield instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : m_Progress; } }
        /// <summary>
        /// A handler added after Finish is never called here, while Unity calls a handler added to
        /// a finished operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Finish() { m_Done = true; m_Progress = 1f; if (completed != null) completed(this); }
    }
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    // One running coroutine: a stack of enumerators (nested IEnumerator yields run inside their parent).
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitUntil;
        internal bool m_Done;
        internal string m_MethodName;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnableCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.InvokeEntry> m_Invokes = new List<EngineLoop.InvokeEntry>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return EngineLoop.StartCoroutine(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
            return r is IEnumerator ? EngineLoop.StartCoroutine(this, (IEnumerator)r, methodName) : null;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines) if (c.m_Root == routine) c.m_Done = true; }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in m_Coroutines) if (c.m_MethodName == methodName) c.m_Done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines) c.m_Done = true; }

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { m_Invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(e => e.Method == methodName); }
        public bool IsInvoking(string methodName) { return m_Invokes.Exists(e => e.Method == methodName); }
    }
}
