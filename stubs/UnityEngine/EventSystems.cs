// Stand-in for Unity's engine API: EventSystem, pointer event data, handler interfaces, ExecuteEvents and raycasting of UI graphics
// under a screen point (plain rect test of RectTransforms; Canvas sorting order, then hierarchy order, decides what is on top).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData
    {
        protected EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Camera pressEventCamera { get { return pointerPressRaycast.module == null ? null : pointerPressRaycast.module.eventCamera; } }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public BaseRaycaster module;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        /// <summary>
        /// Gives only the object's name, or an empty string when there is no object; Unity's
        /// ToString lists the name, module, distance and other fields.
        /// </summary>
        public override string ToString() { return gameObject == null ? "" : gameObject.name; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        // UI components live on RectTransforms (Unity's RequireComponent); event systems and raycasters need not.
        internal override void OnAttach()
        {
            if (!(this is EventSystem || this is BaseRaycaster) && !(transform is RectTransform)) gameObject.AddComponent<RectTransform>();
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        /// <summary>
        /// The most recently enabled system is current, and there is no setter; in Unity current is
        /// the first enabled system, and setting it moves that system to the front.
        /// </summary>
        public static EventSystem current { get { return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null; } }
        void OnEnable() { s_Systems.Remove(this); s_Systems.Add(this); }
        void OnDisable() { s_Systems.Remove(this); }
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { RaycastAllUI(eventData, raycastResults); }
        // Every active raycaster not nested under another active one; topmost first (canvas sorting order, then drawing order).
        internal static void RaycastAllUI(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (Object o in FindObjectsOfType(typeof(BaseRaycaster)))
            {
                BaseRaycaster rc = (BaseRaycaster)o;
                if (!rc.IsActive()) continue;
                bool nested = false;
                // A raycaster below an active parent raycaster is skipped; Unity's RaycastAll asks
                // every active raycaster.
                for (Transform t = rc.transform.parent; t != null && !nested; t = t.parent) { BaseRaycaster p = t.GetComponent<BaseRaycaster>(); nested = p != null && p.IsActive(); }
                if (!nested) rc.Raycast(eventData, raycastResults);
            }
            // Only sortingOrder, then depth, both highest first, decide the order, and List.Sort
            // is unstable, so ties keep no set order; Unity's comparer also weighs camera depth,
            // sorting layers, distance and the order results were added.
            raycastResults.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return (h, d) => h.OnPointerClick((PointerEventData)d); } }
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return (h, d) => h.OnPointerDown((PointerEventData)d); } }
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return (h, d) => h.OnPointerUp((PointerEventData)d); } }
        public static EventFunction<IBeginDragHandler> beginDragHandler { get { return (h, d) => h.OnBeginDrag((PointerEventData)d); } }
        public static EventFunction<IDragHandler> dragHandler { get { return (h, d) => h.OnDrag((PointerEventData)d); } }
        public static EventFunction<IEndDragHandler> endDragHandler { get { return (h, d) => h.OnEndDrag((PointerEventData)d); } }

        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> r = new List<T>();
            if (go == null || !go.activeInHierarchy) return r;
            foreach (Component c in go.m_Components)
                if (c is T && !c.m_Destroyed && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled)) r.Add((T)(object)c);
            return r;
        }
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> hs = Handlers<T>(target);
            foreach (T h in hs)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return hs.Count > 0;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject h = GetEventHandler<T>(root);
            if (h != null) Execute(h, eventData, callbackFunction);
            return h;
        }
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }
    }
}
