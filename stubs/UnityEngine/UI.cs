// Stand-in for Unity's engine API: UI components holding their state (Canvas, CanvasGroup, Graphic/Text/Image, Selectable/Button/
// Toggle/InputField/Dropdown/Slider/Scrollbar/ScrollRect, GraphicRaycaster, CanvasScaler, RectTransformUtility).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        RenderMode m_RenderMode;
        Camera m_WorldCamera;
        public int sortingOrder;
        public float planeDistance = 100f;
        // A nested canvas draws with its root canvas: render mode and camera are the root's, as in Unity.
        public Canvas rootCanvas { get { Canvas p = transform.parent == null ? null : transform.parent.GetComponentInParent<Canvas>(); return p == null ? this : p.rootCanvas; } }
        public RenderMode renderMode { get { return rootCanvas.m_RenderMode; } set { m_RenderMode = value; FitScreen(); } }
        public Camera worldCamera { get { return rootCanvas.m_WorldCamera; } set { m_WorldCamera = value; } }
        // A screen-space root canvas covers the screen, as Unity places it: overlay = centre at (w/2, h/2) in pixels;
        // camera mode = in front of worldCamera at planeDistance, scaled so w x h canvas units fill the view. Refitted every frame.
        internal void FitScreen()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || transform.parent != null || m_RenderMode == RenderMode.WorldSpace) return;
            rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            Camera cam = m_WorldCamera;
            if (m_RenderMode == RenderMode.ScreenSpaceCamera && cam != null)
            {
                Transform ct = cam.transform;
                float viewH = cam.orthographic ? 2f * cam.orthographicSize : 2f * planeDistance * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
                float s = viewH / Screen.height;
                rt.localPosition = ct.position + ct.forward * planeDistance;
                rt.localRotation = ct.rotation;
                rt.localScale = new Vector3(s, s, s);
                return;
            }
            rt.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            rt.localRotation = Quaternion.identity;
            rt.localScale = Vector3.one;
        }
        internal override void OnAttach() { if (!(transform is RectTransform)) gameObject.AddComponent<RectTransform>(); FitScreen(); }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public static class RectTransformUtility
    {
        static Vector3 ScreenToPlane(RectTransform rect, Vector2 screenPoint, Camera cam, out bool ok)
        {
            ok = true;
            if (cam == null) return new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            if (!plane.Raycast(ray, out enter)) { ok = false; return Vector3.zero; }
            return ray.GetPoint(enter);
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            bool ok; Vector3 w = ScreenToPlane(rect, screenPoint, cam, out ok);
            localPoint = ok ? (Vector2)rect.InverseTransformPoint(w) : Vector2.zero;
            return ok;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 lp;
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out lp) && rect.rect.Contains(lp);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color m_Color = Color.white;
        public bool raycastTarget = true;
        public Material m_Material;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual Material material { get { return m_Material ?? (m_Material = new Material((Shader)null) { name = "Default UI Material" }); } set { m_Material = value; } }
        /// <summary>
        /// With no texture set this gives null, whereas Unity's Graphic gives its built-in white
        /// texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public int depth { get { return EngineLoop.DepthOf(transform); } }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string m_Text = "";
        public int fontSize = 14;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        string Plain { get { return System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]+>", ""); } }
        // Layout estimates: half a font size per Latin character, a full one per wide character.
        public virtual float preferredWidth
        {
            get
            {
                float w = 0f, best = 0f;
                foreach (char ch in Plain) { if (ch == '\n') { best = Mathf.Max(best, w); w = 0f; } else w += ch < 0x2E80 ? fontSize * 0.5f : fontSize; }
                return Mathf.Max(best, w);
            }
        }
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                int lines = 1; float w = 0f;
                foreach (char ch in Plain)
                {
                    float cw = ch < 0x2E80 ? fontSize * 0.5f : fontSize;
                    if (ch == '\n' || (width > 0f && w + cw > width)) { lines++; w = ch == '\n' ? 0f : cw; }
                    else w += cw;
                }
                return lines * fontSize * 1.15f;
            }
        }
        public override string ToString() { return m_Text; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite m_Sprite;
        public Sprite m_OverrideSprite;
        public Type type;
        public FillMethod fillMethod = FillMethod.Radial360;
        public float m_FillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite ?? m_Sprite; } set { m_OverrideSprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// With no sprite this gives null, whereas Unity's Image falls back to the material's main
        /// texture or a white texture.
        /// </summary>
        public override Texture mainTexture { get { return overrideSprite == null ? null : overrideSprite.texture; } }
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            // The rect takes the sprite's pixel size as it is; Unity divides both sides by the
            // image's pixelsPerUnit, so results differ whenever the sprite's pixels per unit
            // differs from the canvas reference value.
            if (s != null && rectTransform != null) { rectTransform.anchorMax = rectTransform.anchorMin; rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height); }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool m_Interactable = true;
        public Graphic m_TargetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
        public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
        internal override void OnAttach() { base.OnAttach(); if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); }
        // Interactable when its own flag is on and no enclosing CanvasGroup turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled) { if (!g.interactable) return false; if (g.ignoreParentGroups) break; }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
        void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        /// <summary>
        /// Any pointer button presses the button here; Unity's Button returns early for every
        /// button but the left one.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public Graphic graphic;
        public ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool m_IsOn;
        public ToggleGroup group { get { return m_Group; } set { if (m_Group != null) m_Group.UnregisterToggle(this); m_Group = value; if (value != null) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); } } }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            if (m_Group != null && !value && !m_Group.allowSwitchOff && IsActive() && !m_Group.OtherOn(this)) return;
            m_IsOn = value;
            // The graphic is switched on and off here, whereas Unity keeps it enabled and sets or
            // fades its alpha to 1 or 0.
            if (graphic != null) graphic.enabled = value;
            if (value && m_Group != null) m_Group.NotifyToggleOn(this);
            if (notify) onValueChanged.Invoke(value);
        }
        void Awake() { if (m_Group != null) m_Group.RegisterToggle(this); }
        /// <summary>
        /// As with Button, any pointer button flips the toggle here, while Unity reacts only to the
        /// left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        internal void RegisterToggle(Toggle t) { if (!m_Toggles.Contains(t)) m_Toggles.Add(t); }
        internal void UnregisterToggle(Toggle t) { m_Toggles.Remove(t); }
        internal bool OtherOn(Toggle t) { return m_Toggles.Exists(x => x != t && x.isOn); }
        /// <summary>
        /// A toggle that was never registered with this group passes without complaint here; Unity
        /// throws an ArgumentException saying the toggle is not part of the group.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle) { foreach (Toggle t in m_Toggles.ToArray()) if (t != toggle && t.isOn) { bool a = allowSwitchOff; allowSwitchOff = true; t.isOn = false; allowSwitchOff = a; } }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public string m_Text = "";
        public Text m_TextComponent;
        public Graphic placeholder;
        public int characterLimit;
        public ContentType m_ContentType;
        public InputType inputType;
        public bool readOnly;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; Refresh(); } }
        public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; if (value == ContentType.Password) inputType = InputType.Password; Refresh(); } }
        bool Hidden { get { return inputType == InputType.Password || m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin; } }
        internal string Shown { get { return Hidden ? new string('*', m_Text.Length) : m_Text; } }
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
                if (value == m_Text) return;
                m_Text = value;
                Refresh();
                onValueChanged.Invoke(m_Text);
            }
        }
        void Refresh()
        {
            if (m_TextComponent != null) m_TextComponent.text = Shown;
            if (placeholder != null) placeholder.enabled = m_Text.Length == 0;
        }
        void Awake() { Refresh(); }
        // Typing: the characters a keyboard would let through for the content type, then the end of the edit.
        internal void TypeText(string typed)
        {
            string r = "";
            foreach (char c in typed ?? "")
            {
                bool num = m_ContentType == ContentType.IntegerNumber || m_ContentType == ContentType.Pin, dec = m_ContentType == ContentType.DecimalNumber;
                // Every '.' passes for DecimalNumber here, so typing "1.2.3" keeps all three
                // digits and both dots, whereas Unity's InputField admits only one decimal point.
                if ((num || dec) && !char.IsDigit(c) && !(c == '-' && r.Length == 0) && !(dec && c == '.')) continue;
                r += c;
            }
            text = r;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class OptionData { public string text; public Sprite image; public OptionData() { } public OptionData(string text) { this.text = text; } }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public Text captionText;
        public Image captionImage;
        public List<OptionData> m_Options = new List<OptionData>();
        public int m_Value;
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }
        public void RefreshShownValue()
        {
            OptionData d = m_Value < m_Options.Count ? m_Options[m_Value] : null;
            if (captionText != null) captionText.text = d == null ? "" : d.text;
            if (captionImage != null) captionImage.sprite = d == null ? null : d.image;
        }
        public void AddOptions(List<OptionData> o) { m_Options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { foreach (string s in o) m_Options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1f, m_Value;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public float m_Value, size = 0.2f;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value { get { return m_Value; } set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
        internal void SetQuiet(float v) { m_Value = Mathf.Clamp01(v); }
    }

    // Content moves by the drag delta; normalized positions follow the content's offset inside the viewport (0 = bottom/left).
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public Scrollbar horizontalScrollbar, verticalScrollbar;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity { get; set; }
        RectTransform View { get { return viewport != null ? viewport : transform as RectTransform; } }
        public void StopMovement() { velocity = Vector2.zero; }
        float Normalized(int axis)
        {
            if (content == null) return 0f;
            Rect v = View.rect, c = content.rect;
            float hidden = c.size[axis] - v.size[axis];
            if (hidden <= 0f) return 0f;
            // content min edge in the view's space
            float cmin = content.localPosition[axis] + c.min[axis];
            return Mathf.Clamp01((v.min[axis] - cmin) / hidden);
        }
        void SetNormalized(int axis, float value)
        {
            if (content == null) return;
            Rect v = View.rect, c = content.rect;
            float hidden = c.size[axis] - v.size[axis];
            Vector3 lp = content.localPosition;
            lp[axis] = v.min[axis] - value * Mathf.Max(0f, hidden) - c.min[axis];
            content.localPosition = lp;
            Changed();
        }
        void Changed()
        {
            if (horizontalScrollbar != null) horizontalScrollbar.SetQuiet(Normalized(0));
            if (verticalScrollbar != null) verticalScrollbar.SetQuiet(Normalized(1));
            onValueChanged.Invoke(normalizedPosition);
        }
        public float horizontalNormalizedPosition { get { return Normalized(0); } set { SetNormalized(0, value); } }
        public float verticalNormalizedPosition { get { return Normalized(1); } set { SetNormalized(1, value); } }
        public Vector2 normalizedPosition { get { return new Vector2(Normalized(0), Normalized(1)); } set { SetNormalized(0, value.x); SetNormalized(1, value.y); } }
        public virtual void OnBeginDrag(PointerEventData eventData) { velocity = Vector2.zero; }
        public virtual void OnDrag(PointerEventData eventData) { Move(eventData.delta); }
        void Move(Vector2 d)
        {
            if (content == null || !IsActive()) return;
            Vector3 lp = content.localPosition;
            if (horizontal) lp.x += d.x;
            if (vertical) lp.y += d.y;
            content.localPosition = lp;
            // Elastic is treated like Clamped here, so the content stops hard at the edge; Unity
            // lets elastic content overshoot and spring back. No inertia is modelled either:
            // velocity stays as last set and never moves the content.
            if (movementType != MovementType.Unrestricted)
            {
                Rect v = View.rect, c = content.rect;
                for (int a = 0; a < 2; a++)
                {
                    float hidden = Mathf.Max(0f, c.size[a] - v.size[a]);
                    float cmin = lp[a] + c.min[a];
                    // the content's min edge stays between (view min - hidden) and view min
                    if (c.size[a] >= v.size[a]) lp[a] = Mathf.Clamp(cmin, v.min[a] - hidden, v.min[a]) - c.min[a];
                    else lp[a] = Mathf.Clamp(cmin, v.min[a], v.max[a] - c.size[a]) - c.min[a];
                }
                content.localPosition = lp;
            }
            Changed();
        }
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            // A world-space canvas with no worldCamera gives null here; Unity's GraphicRaycaster
            // falls back to Camera.main in that case.
            get { Canvas c = GetComponentInParent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera; }
        }
        // Every active graphic under this object that is a raycast target, not blocked by a CanvasGroup, whose rect holds the point.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (!IsActive()) return;
            Camera cam = eventCamera;
            // Hits are appended in hierarchy order and left unsorted; Unity sorts the graphics so
            // the one with the highest depth comes first.
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
            {
                if (!g.isActiveAndEnabled || !g.raycastTarget || g.rectTransform == null || !Blocks(g)) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, cam)) continue;
                Canvas c = g.canvas;
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = g.gameObject, module = this, depth = g.depth, sortingOrder = c == null ? 0 : c.sortingOrder,
                    screenPosition = eventData.position, worldPosition = g.transform.position
                });
            }
        }
        static bool Blocks(Graphic g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                CanvasGroup cg = t.GetComponent<CanvasGroup>();
                if (cg != null && cg.enabled) { if (!cg.blocksRaycasts) return false; if (cg.ignoreParentGroups) break; }
            }
            return true;
        }
    }

    /// <summary>
    /// Only the settings are held: nothing here rescales the canvas, whereas Unity's CanvasScaler
    /// sets the canvas scale factor from them.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}
