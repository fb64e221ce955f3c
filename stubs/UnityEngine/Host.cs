// Stand-in for Unity's engine API: the host side that Unity's player would be - device stand-ins for the start program.
//
// Use from the start program:
//   Host.Init(persistentPath, dataPath, resourcesRoot[, streamingAssetsPath]);   paths, PlayerPrefs file, prefab root
//   SceneManager.sceneBuilder = name => { ...build that scene's objects... };     called on every SceneManager.LoadScene
//   SceneManager.StartWith("first");   (or build the first scene's objects directly with new GameObject / AddComponent)
//   Host.Step();                 runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end-of-frame
//                                coroutines, deferred Destroy and scene loads. Time advances by Host.FrameTime (default 1/30 s);
//                                with Host.RealTime each frame also lasts that long on the wall clock (network replies arrive).
//   Host.Run(seconds);           frames for that long.
//   Host.Command(line)           typed command: click NAME | type NAME TEXT | select NAME INDEX | toggle NAME | tap X Y |
//                                drag X1 Y1 X2 Y2 | wheel N (the mouse wheel's axis for a frame) | wait SECONDS | show | quit.
//                                Returns false on quit (or Application.Quit).
//                                NAME = an active object's name, or a path suffix like LoginDlg/m_LoginBtn when names repeat;
//                                NAME#N picks the Nth match.
//                                Commands other than wait/show run Host.CommandFrames frames afterwards.
//   Host.ScreenText()            the active UI as text (what `show` prints to Host.Out).
//   Host.SceneText = () => "...";   what the 3D view shows, as text, appended to ScreenText (the start program sets it).
//   Host.Shutdown()              OnApplicationQuit to every behaviour.
// A canvas is an object with RectTransform + Canvas (+ GraphicRaycaster); a root screen-space canvas covers the screen, so UI
// positions are screen pixels (origin bottom left), as tap/drag coordinates are.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static bool QuitRequested;
        public static float FrameTime = 1f / 30f;
        public static bool RealTime = true;
        public static int CommandFrames = 3;
        public static TextWriter Out = Console.Out;
        public static Func<string> SceneText;

        static readonly Queue<Action> s_InputFrames = new Queue<Action>();
        static readonly Stopwatch s_Wall = Stopwatch.StartNew();
        static double s_NextFrameAt;

        public static void Init(string persistentDataPath, string dataPath, string resourcesRoot, string streamingAssetsPath = null)
        {
            Application.s_Persistent = Path.GetFullPath(persistentDataPath);
            Application.s_Data = Path.GetFullPath(dataPath);
            Application.s_Streaming = streamingAssetsPath == null ? null : Path.GetFullPath(streamingAssetsPath);
            Resources.s_Root = Path.GetFullPath(resourcesRoot);
            Directory.CreateDirectory(Application.s_Persistent);
            PlayerPrefs.Reset();
        }

        public static void Step()
        {
            if (RealTime)
            {
                double now = s_Wall.Elapsed.TotalSeconds;
                if (s_NextFrameAt > now) Thread.Sleep(TimeSpan.FromSeconds(s_NextFrameAt - now));
                s_NextFrameAt = Math.Max(s_NextFrameAt, now) + FrameTime;
            }
            Input.s_Down = Input.s_Up = false;
            Input.s_Scroll = 0f;
            Input.s_Touches.Clear();
            if (s_InputFrames.Count > 0) s_InputFrames.Dequeue()();
            EngineLoop.Frame(FrameTime);
        }
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }
        public static void Shutdown() { EngineLoop.Quit(); }

        // ---- commands ----
        public static bool Command(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return !QuitRequested;
            string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string cmd = w[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "quit": case "exit": QuitRequested = true; return false;
                    case "show": Out.Write(ScreenText()); Out.Flush(); return true;
                    case "wait": Run(float.Parse(Arg(w, 1), System.Globalization.CultureInfo.InvariantCulture)); return !QuitRequested;
                    case "click": Click(Arg(w, 1)); break;
                    case "toggle": ToggleCmd(Arg(w, 1)); break;
                    case "type": TypeCmd(Arg(w, 1), w.Length > 2 ? w[2] : ""); break;
                    case "select": SelectCmd(Arg(w, 1), int.Parse(Arg(w, 2))); break;
                    case "tap": { float[] n = Nums(line, 2); Tap(n[0], n[1]); break; }
                    case "drag": { float[] n = Nums(line, 4); Drag(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); break; }
                    case "wheel": { float[] n = Nums(line, 1); s_InputFrames.Enqueue(() => Input.s_Scroll = n[0]); break; }
                    default: Report("unknown command: " + cmd); return true;
                }
            }
            catch (CommandError e) { Report(e.Message); return true; }
            catch (FormatException) { Report("bad arguments: " + line); return true; }
            while (s_InputFrames.Count > 0 && !QuitRequested) Step();
            for (int i = 0; i < CommandFrames && !QuitRequested; i++) Step();
            return !QuitRequested;
        }
        sealed class CommandError : Exception { public CommandError(string m) : base(m) { } }
        static void Report(string m) { Out.WriteLine("! " + m); Out.Flush(); }
        static string Arg(string[] w, int i) { if (w.Length <= i) throw new CommandError("missing argument"); return w[i]; }
        static float[] Nums(string line, int n)
        {
            string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length < n + 1) throw new CommandError("missing argument");
            float[] r = new float[n];
            for (int i = 0; i < n; i++) r[i] = float.Parse(p[i + 1], System.Globalization.CultureInfo.InvariantCulture);
            return r;
        }

        static List<GameObject> ActiveObjects()
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject root in EngineLoop.Roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>(false)) r.Add(t.gameObject);
            return r;
        }
        static bool PathMatches(Transform t, string[] parts)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i]) return false;
            return true;
        }
        // An active object by name or path suffix; among several, the ones carrying `want` count; more than one is an error,
        // unless NAME#N picks the Nth of them (from 1, in hierarchy order, as `show` lists them).
        static GameObject Find(string name, Type want)
        {
            int pick = 0, hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out pick)) name = name.Substring(0, hash);
            string[] parts = name.Trim('/').Split('/');
            List<GameObject> found = ActiveObjects().FindAll(g => PathMatches(g.transform, parts));
            if (found.Count > 1 && want != null)
            {
                List<GameObject> withC = found.FindAll(g => g.GetComponent(want) != null);
                if (withC.Count > 0) found = withC;
            }
            if (found.Count == 0) throw new CommandError("no active object named " + name);
            if (pick > 0) return pick <= found.Count ? found[pick - 1] : throw new CommandError(name + " has " + found.Count + " matches");
            if (found.Count > 1) throw new CommandError(name + " is ambiguous: " + string.Join(", ", found.ConvertAll(g => g.transform.Path()).ToArray()));
            return found[0];
        }
        static T FindComponent<T>(string name) where T : Component
        {
            GameObject go = Find(name, typeof(T));
            T c = go.GetComponent<T>() ?? go.GetComponentInChildren<T>();
            if (c == null) throw new CommandError(name + " has no " + typeof(T).Name);
            return c;
        }
        static Vector2 ScreenCenter(GameObject go)
        {
            RectTransform rt = go.transform as RectTransform;
            if (rt == null) return Vector2.zero;
            Vector3[] c = new Vector3[4];
            rt.GetWorldCorners(c);
            return (c[0] + c[2]) * 0.5f;
        }

        static void Click(string name)
        {
            // The named object gets down, up and click directly, with no raycast at its centre, so
            // it is reached even when other UI covers it; in Unity only what the pointer's raycast
            // hits receives pointer events.
            GameObject go = Find(name, typeof(IPointerClickHandler));
            GameObject handler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (handler == null) throw new CommandError(name + " cannot be clicked");
            Selectable sel = handler.GetComponent<Selectable>();
            if (sel != null && !sel.IsInteractable()) throw new CommandError(name + " is not interactable");
            PointerEventData d = Pointer(ScreenCenter(go), go);
            ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(go, d, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(handler, d, ExecuteEvents.pointerClickHandler);
        }
        static void ToggleCmd(string name)
        {
            Toggle t = FindComponent<Toggle>(name);
            if (!t.IsInteractable()) throw new CommandError(name + " is not interactable");
            // Only OnPointerClick is called, with no pointer down or up before it, where Unity's
            // input module sends down, then up, then click.
            t.OnPointerClick(Pointer(ScreenCenter(t.gameObject), t.gameObject));
        }
        static void TypeCmd(string name, string text)
        {
            InputField f = FindComponent<InputField>(name);
            if (!f.IsInteractable() || f.readOnly) throw new CommandError(name + " is not editable");
            f.TypeText(text);
        }
        static void SelectCmd(string name, int index)
        {
            Dropdown d = FindComponent<Dropdown>(name);
            if (!d.IsInteractable()) throw new CommandError(name + " is not interactable");
            if (index < 0 || index >= d.options.Count) throw new CommandError(name + " has " + d.options.Count + " options");
            d.value = index;
        }

        static PointerEventData Pointer(Vector2 pos, GameObject hit)
        {
            PointerEventData d = new PointerEventData(EventSystem.current) { position = pos, pressPosition = pos };
            if (hit != null) d.pointerCurrentRaycast = d.pointerPressRaycast = new RaycastResult { gameObject = hit, screenPosition = pos };
            return d;
        }
        static GameObject UIHit(Vector2 pos)
        {
            List<RaycastResult> r = new List<RaycastResult>();
            EventSystem.RaycastAllUI(new PointerEventData(EventSystem.current) { position = pos }, r);
            return r.Count > 0 ? r[0].gameObject : null;
        }
        static void SetPointer(Vector2 pos, TouchPhase phase, Vector2 delta)
        {
            Input.mousePosition = new Vector3(pos.x, pos.y, 0f);
            Input.s_Touches.Add(new Touch { fingerId = 0, position = pos, deltaPosition = delta, deltaTime = FrameTime, tapCount = 1, phase = phase });
            Input.s_Down = phase == TouchPhase.Began;
            Input.s_Up = phase == TouchPhase.Ended;
            Input.s_Held = phase != TouchPhase.Ended;
        }

        // Press at the point, release on the next frame; UI under the point gets down/up/click as the EventSystem sends them.
        public static void Tap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            PointerEventData d = null; GameObject press = null;
            s_InputFrames.Enqueue(() =>
            {
                SetPointer(p, TouchPhase.Began, Vector2.zero);
                // No pointer enter or exit is sent here or in Drag, where Unity's input module
                // sends them as the pointer moves onto and off UI elements.
                GameObject hit = UIHit(p);
                d = Pointer(p, hit);
                press = ExecuteEvents.ExecuteHierarchy(hit, d, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                d.pointerPress = press;
            });
            s_InputFrames.Enqueue(() =>
            {
                SetPointer(p, TouchPhase.Ended, Vector2.zero);
                if (d == null || d.pointerCurrentRaycast.gameObject == null) return;
                GameObject hit = d.pointerCurrentRaycast.gameObject;
                ExecuteEvents.ExecuteHierarchy(hit, d, ExecuteEvents.pointerUpHandler);
                GameObject click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(hit);
                if (click != null && (press == null || press == click || ExecuteEvents.GetEventHandler<IPointerClickHandler>(press) == click))
                    ExecuteEvents.Execute(click, d, ExecuteEvents.pointerClickHandler);
            });
        }

        // Press at p1, move to p2 over several frames, release; UI under p1 gets down / begin drag / drag / end drag / up.
        public static void Drag(Vector2 p1, Vector2 p2)
        {
            const int steps = 8;
            PointerEventData d = null; GameObject dragTarget = null, hit = null;
            s_InputFrames.Enqueue(() =>
            {
                SetPointer(p1, TouchPhase.Began, Vector2.zero);
                hit = UIHit(p1);
                d = Pointer(p1, hit);
                ExecuteEvents.ExecuteHierarchy(hit, d, ExecuteEvents.pointerDownHandler);
                dragTarget = ExecuteEvents.GetEventHandler<IDragHandler>(hit);
            });
            for (int i = 1; i <= steps; i++)
            {
                Vector2 prev = Vector2.Lerp(p1, p2, (i - 1) / (float)steps), cur = Vector2.Lerp(p1, p2, i / (float)steps);
                bool first = i == 1;
                s_InputFrames.Enqueue(() =>
                {
                    SetPointer(cur, TouchPhase.Moved, cur - prev);
                    if (d == null) return;
                    // pointerCurrentRaycast keeps the object hit at p1 for the whole drag; Unity
                    // raycasts again each frame, so there it follows whatever lies under the
                    // moving pointer.
                    d.position = cur; d.delta = cur - prev;
                    if (dragTarget == null) return;
                    // Begin drag comes on the first step, however short the move; Unity waits
                    // until the pointer has moved past EventSystem.pixelDragThreshold, 10 pixels
                    // by default.
                    if (first) { d.dragging = true; ExecuteEvents.ExecuteHierarchy(dragTarget, d, ExecuteEvents.beginDragHandler); }
                    ExecuteEvents.ExecuteHierarchy(dragTarget, d, ExecuteEvents.dragHandler);
                });
            }
            s_InputFrames.Enqueue(() =>
            {
                SetPointer(p2, TouchPhase.Ended, Vector2.zero);
                if (d == null) return;
                // No drop is sent to the object under p2, where Unity's input module sends
                // IDropHandler events on release after a drag.
                if (dragTarget != null) ExecuteEvents.ExecuteHierarchy(dragTarget, d, ExecuteEvents.endDragHandler);
                ExecuteEvents.ExecuteHierarchy(hit, d, ExecuteEvents.pointerUpHandler);
            });
        }

        // ---- screen ----
        public static string ScreenText()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("== screen (t={0:F1}s) ==\n", Time.time);
            foreach (GameObject root in EngineLoop.Roots.ToArray())
                if (root.activeInHierarchy && root.GetComponent<Canvas>() != null) Dialogs(root.transform, sb);
            if (SceneText != null) sb.Append(SceneText());
            return sb.ToString();
        }
        // A dialog is an active child of a canvas object that is not itself a canvas; dialogs showing nothing are left out.
        static void Dialogs(Transform canvas, StringBuilder sb)
        {
            foreach (Transform t in canvas.m_Children.ToArray())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                if (t.GetComponent<Canvas>() != null) { Dialogs(t, sb); continue; }
                StringBuilder body = new StringBuilder();
                Describe(t, body, "  ", false);
                if (body.Length > 0) sb.Append('[').Append(t.name).Append("]\n").Append(body);
            }
        }
        static string Plain(string s) { return System.Text.RegularExpressions.Regex.Replace(s ?? "", "<[^>]+>", "").Replace("\n", " / "); }
        static string Label(Transform t)
        {
            List<string> texts = new List<string>();
            foreach (Text x in t.GetComponentsInChildren<Text>()) if (x.enabled && x.text.Trim().Length > 0) texts.Add(Plain(x.text));
            return texts.Count == 0 ? "" : " \"" + string.Join(" ", texts.ToArray()) + "\"";
        }
        static void Describe(Transform t, StringBuilder sb, string indent, bool insideControl)
        {
            GameObject go = t.gameObject;
            string line = null;
            InputField f = go.GetComponent<InputField>(); Dropdown dd = go.GetComponent<Dropdown>(); Toggle tg = go.GetComponent<Toggle>();
            Slider sl = go.GetComponent<Slider>(); Button b = go.GetComponent<Button>(); Text tx = go.GetComponent<Text>();
            if (f != null && f.enabled)
            {
                line = go.name + ": input \"" + f.Shown + "\"" + (f.IsInteractable() && !f.readOnly ? "" : " (disabled)");
            }
            else if (dd != null && dd.enabled)
                line = go.name + ": dropdown " + dd.value + " of [" + string.Join("|", dd.options.ConvertAll(o => o.text).ToArray()) + "]" + (dd.IsInteractable() ? "" : " (disabled)");
            else if (tg != null && tg.enabled) line = go.name + ": toggle " + (tg.isOn ? "on" : "off") + Label(t) + (tg.IsInteractable() ? "" : " (disabled)");
            else if (sl != null && sl.enabled) line = go.name + ": slider " + sl.value.ToString("0.##");
            else if (b != null && b.enabled) line = go.name + ": button" + Label(t) + (b.IsInteractable() ? "" : " (disabled)");
            else if (tx != null && tx.enabled && !insideControl && tx.text.Trim().Length > 0) line = go.name + ": \"" + Plain(tx.text) + "\"";
            if (line != null) sb.Append(indent).Append(line).Append('\n');
            bool control = insideControl || f != null || dd != null || tg != null || sl != null || b != null;
            foreach (Transform c in t.m_Children.ToArray())
                if (c.gameObject.activeInHierarchy) Describe(c, sb, indent, control);
        }
    }
}
