// Stand-in for Unity's engine API: the player loop (scene roots, MonoBehaviour messages found by reflection, coroutines, Invoke,
// deferred Destroy, scene loading) and Time. Driven one frame at a time by Host.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
    }

    internal static class EngineLoop
    {
        internal sealed class InvokeEntry { public string Method; public float Time; public float Repeat; }

        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingSceneOp;

        internal static void AddRoot(GameObject go) { if (!go.m_Template && !Roots.Contains(go)) Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { Roots.Remove(go); }
        internal static void Register(Component c) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && !s_Behaviours.Contains(mb)) s_Behaviours.Add(mb); }

        // Drawing order of a transform: its index in a depth-first walk of the scene (later = drawn on top).
        internal static int DepthOf(Transform target)
        {
            int n = 0;
            foreach (GameObject root in Roots)
                foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true)) { if (t == target) return n; n++; }
            return -1;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name)
        {
            (Type, string) key = (t, name);
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type bt = t; bt != null && m == null; bt = bt.BaseType)
                foreach (MethodInfo mi in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition && (m == null || mi.GetParameters().Length == 0)) m = mi;
            s_Methods[key] = m;
            return m;
        }
        // Calls a message (no argument); returns its result. Exceptions are logged as Unity does, the loop goes on.
        internal static object Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }
        internal static void CallAsset(object o, string name)
        {
            MethodInfo m = FindMethod(o.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            try { m.Invoke(o, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }
        internal static bool CallMessage(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
                if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        static List<MonoBehaviour> Subtree(GameObject go)
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
                foreach (Component c in t.gameObject.m_Components) if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
            return r;
        }
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in Subtree(go))
            {
                if (mb.m_Destroyed || !mb.gameObject.m_Live) continue;
                if (active)
                {
                    if (mb.gameObject.activeInHierarchy) Awaken(mb);
                }
                else if (!mb.gameObject.activeInHierarchy)
                {
                    if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
                    mb.StopAllCoroutines();
                }
            }
        }
        // Awake (once) then OnEnable when enabled: for a component that is now active in the hierarchy.
        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
        }
        internal static void EnabledChanged(Behaviour b, bool value)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null) return;
            if (value) Awaken(mb);
            else if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float delay) { s_Destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }
        internal static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (go.activeInHierarchy) { go.m_ActiveSelf = false; ActivationChanged(go, false); }
            List<MonoBehaviour> all = Subtree(go);
            foreach (MonoBehaviour mb in all) if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
            go.transform.Detach();
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.m_Destroyed = true;
                foreach (Component c in t.gameObject.m_Components) { c.m_Destroyed = true; if (c is MonoBehaviour) ((MonoBehaviour)c).m_Coroutines.Clear(); }
            }
        }
        internal static void DestroyComponent(Component c)
        {
            // Destroying a Transform destroys its whole object in this stub, whereas Unity refuses
            // to destroy a Transform component and logs an error.
            if (c is Transform) { DestroyGameObject(c.gameObject); return; }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                mb.m_Coroutines.Clear();
            }
            c.m_Destroyed = true;
            if (c.gameObject != null) c.gameObject.m_Components.Remove(c);
        }

        // ---- coroutines / invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (owner.m_Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = method };
            co.m_Stack.Push(routine);
            owner.m_Coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            co.m_Wait = null;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; break; }
                if (co.m_Done) break;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { co.m_Done = true; break; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator && !(top is CustomYieldInstruction)) { co.m_Stack.Push((IEnumerator)cur); continue; }
                co.m_Wait = cur;
                WaitForSeconds ws = cur as WaitForSeconds;
                co.m_WaitUntil = ws != null ? Time.time + ws.m_Seconds : Time.frameCount + 1;
                return;
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            return Time.frameCount >= co.m_WaitUntil;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                    if (!co.m_Done && !mb.m_Destroyed && Ready(co, endOfFrame)) Advance(co);
                mb.m_Coroutines.RemoveAll(c => c.m_Done);
            }
        }
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            mb.m_Invokes.Add(new InvokeEntry { Method = method, Time = Time.time + delay, Repeat = repeat });
        }
        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Invokes.Count == 0 || mb.m_Destroyed) continue;
                foreach (InvokeEntry e in mb.m_Invokes.ToArray())
                {
                    if (e.Time > Time.time || !mb.m_Invokes.Contains(e)) continue;
                    if (e.Repeat > 0f) e.Time += e.Repeat; else mb.m_Invokes.Remove(e);
                    if (mb.gameObject.activeInHierarchy || e.Repeat <= 0f) CallMessage(mb, e.Method, null);
                }
            }
        }

        // ---- the frame ----
        static void ForEachLive(string message, bool needStarted)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_OnEnableCalled && mb.isActiveAndEnabled && (!needStarted || mb.m_Started)) Call(mb, message);
        }
        static void RunStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnableCalled || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                object r = Call(mb, "Start");
                if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
            }
        }

        internal static void Frame(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            // deltaTime is dt times timeScale with no upper bound here, whereas Unity caps
            // deltaTime at Time.maximumDeltaTime. With dt = 2 and timeScale 1, the loop below runs
            // FixedUpdate about 2 / 0.02 = 100 times, where Unity would run fewer.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            foreach (GameObject root in Roots.ToArray()) { Canvas c = root.GetComponent<Canvas>(); if (c != null) c.FitScreen(); }
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                ForEachLive("FixedUpdate", true);
            }
            // Update, like every message sent through ForEachLive, reaches behaviours in the order
            // they were registered in s_Behaviours, whereas Unity orders scripts by its script
            // execution order settings.
            ForEachLive("Update", true);
            RunInvokes();
            RunCoroutines(false);
            ForEachLive("LateUpdate", true);
            RunCoroutines(true);
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                s_Destroys.Remove(d);
                if (!d.Key.m_Destroyed) d.Key.DestroyNow();
            }
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                AsyncOperation op = s_PendingSceneOp;
                s_PendingScene = null; s_PendingSceneOp = null;
                foreach (GameObject root in Roots.ToArray()) if (!root.m_DontDestroy) DestroyGameObject(root);
                SceneManagement.SceneManager.Loaded(scene);
                if (op != null) op.Finish();
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed && mb.m_Awoken) Call(mb, "OnApplicationQuit");
        }
    }
}
