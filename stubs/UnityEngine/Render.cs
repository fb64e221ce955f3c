// Stand-in for Unity's engine API: Camera (projections and rays), renderers, meshes, materials, textures, sprites, colliders,
// audio and animator components that only hold state. Nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

        static Camera s_Main; static int s_MainFrame = -1;
        // The first enabled camera tagged MainCamera (looked up once per frame).
        public static Camera main
        {
            get
            {
                if (s_MainFrame == Time.frameCount && s_Main != null && s_Main.isActiveAndEnabled) return s_Main;
                s_Main = null; s_MainFrame = Time.frameCount;
                foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).CompareTag("MainCamera")) { s_Main = (Camera)o; break; }
                return s_Main;
            }
        }

        float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        Vector3 ScreenToViewport(Vector3 p) { Rect r = PixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Transform t = transform;
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            if (orthographic)
            {
                Vector3 o = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize) + t.forward * nearClipPlane;
                return new Ray(o, t.forward);
            }
            Vector3 dir = t.rotation * new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
            return new Ray(t.position + dir * nearClipPlane, dir);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewport(p)); }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Transform t = transform;
            Vector3 l = Quaternion.Inverse(t.rotation) * (w - t.position);
            Vector3 v;
            if (orthographic) v = new Vector3((l.x / (orthographicSize * aspect) + 1f) / 2f, (l.y / orthographicSize + 1f) / 2f, l.z);
            else
            {
                float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
                v = new Vector3((l.x / (z * TanHalf * aspect) + 1f) / 2f, (l.y / (z * TanHalf) + 1f) / 2f, l.z);
            }
            Rect r = PixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        // p.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 v = ScreenToViewport(p);
            float nx = v.x * 2f - 1f, ny = v.y * 2f - 1f;
            Vector3 l = orthographic ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, v.z)
                : new Vector3(nx * TanHalf * aspect * v.z, ny * TanHalf * v.z, v.z);
            return transform.position + transform.rotation * l;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader s) { shader = s ?? new Shader(); }
        public Material(Material m) { shader = m.shader; name = m.name; foreach (KeyValuePair<string, object> kv in m.m_Props) m_Props[kv.Key] = kv.Value; }
        T Get<T>(string n, T def) { object v; return m_Props.TryGetValue(n, out v) && v is T ? (T)v : def; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { m_Props["_MainTex"] = value; } }
        public void SetColor(string n, Color c) { m_Props[n] = c; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float f) { m_Props[n] = f; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetVector(string n, Vector4 v) { m_Props[n] = v; }
        public Vector4 GetVector(string n) { return Get(n, new Vector4()); }
        public void SetTextureOffset(string n, Vector2 o) { m_Props[n + "_Offset"] = o; }
        public void SetTextureScale(string n, Vector2 s) { m_Props[n + "_Scale"] = s; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 2;
        public int height { get; set; } = 2;
    }
    public enum TextureFormat { RGBA32 = 4, ETC2_RGB = 45 }

    public class Texture2D : Texture
    {
        byte[] m_Data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// format, mipmap and linear are ignored here; Unity creates the texture with that format
        /// and mipmap chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height) { }
        /// <summary>
        /// The bytes are kept without decoding, so the size stays as it was and any non-null data
        /// counts as success; Unity decodes PNG or JPG data, resizes the texture to the image and
        /// returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { m_Data = data; return data != null; }
        /// <summary>
        /// Does nothing here; Unity converts the texture to a compressed format.
        /// </summary>
        public void Compress(bool highQuality) { }
        // Lays the textures out left to right in rows no wider than maximumAtlasSize; returns their UV rects.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
        {
            // No pixels are copied; only this texture's width and height change. Unity fills the
            // atlas with the textures' pixels.
            List<Rect> px = new List<Rect>();
            int x = 0, y = 0, rowH = 0, w = 0;
            foreach (Texture2D t in textures)
            {
                int tw = t == null ? 0 : t.width, th = t == null ? 0 : t.height;
                if (x > 0 && x + tw > maximumAtlasSize) { x = 0; y += rowH + padding; rowH = 0; }
                px.Add(new Rect(x, y, tw, th));
                x += tw + padding; rowH = Math.Max(rowH, th); w = Math.Max(w, x);
            }
            width = Math.Max(1, w); height = Math.Max(1, y + rowH);
            return px.ConvertAll(r => new Rect(r.x / width, r.y / height, r.width / width, r.height / height)).ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        // A placeholder sprite named by string (the project's art is not shipped).
        public static Sprite Named(string name) { return new Sprite { name = name, texture = new Texture2D(2, 2) { name = name }, rect = new Rect(0, 0, 100, 100) }; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object { }

    public class Mesh : Object
    {
        /// <summary>
        /// These are public arrays here, so editing their elements changes the mesh; Unity's
        /// vertices and uv properties return copies.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        List<int[]> m_Sub = new List<int[]> { new int[0] };
        public int subMeshCount { get { return m_Sub.Count; } }
        // Every submesh's triangles; assigning leaves one submesh.
        public int[] triangles { get { List<int> t = new List<int>(); foreach (int[] s in m_Sub) t.AddRange(s); return t.ToArray(); } set { m_Sub = new List<int[]> { value }; } }
        // Concatenates the meshes' vertices, uvs and triangles (indices offset per mesh); one submesh when merging.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            // useMatrices is ignored and CombineInstance carries no transform, so vertices are
            // copied unmoved; Unity applies each instance's transform when useMatrices is true.
            List<Vector3> v = new List<Vector3>(); List<Vector2> u = new List<Vector2>();
            List<int[]> subs = new List<int[]>(); List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int baseV = v.Count;
                v.AddRange(ci.mesh.vertices); u.AddRange(ci.mesh.uv);
                int[] tris = Array.ConvertAll(ci.mesh.m_Sub[Math.Min(ci.subMeshIndex, ci.mesh.m_Sub.Count - 1)], i => i + baseV);
                if (mergeSubMeshes) merged.AddRange(tris); else subs.Add(tris);
            }
            vertices = v.ToArray(); uv = u.ToArray();
            m_Sub = mergeSubMeshes || subs.Count == 0 ? new List<int[]> { merged.ToArray() } : subs;
        }
    }
    public struct CombineInstance { public Mesh mesh; public int subMeshIndex; }

    public class Renderer : Component
    {
        Material[] m_Shared = new Material[0];
        bool m_Own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return m_Shared.Length > 0 ? m_Shared[0] : null; } set { m_Shared = new Material[] { value }; m_Own = false; } }
        // Reading .material/.materials gives this renderer its own copies, as Unity does.
        public Material material { get { MakeOwn(); return m_Shared.Length > 0 ? m_Shared[0] : null; } set { m_Shared = new Material[] { value }; m_Own = true; } }
        public Material[] materials { get { MakeOwn(); return (Material[])m_Shared.Clone(); } set { m_Shared = value ?? new Material[0]; m_Own = true; } }
        void MakeOwn()
        {
            if (m_Own) return;
            m_Own = true;
            if (m_Shared.Length == 0) m_Shared = new Material[] { new Material((Shader)null) { name = name } };
            else m_Shared = Array.ConvertAll(m_Shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
    }

    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider { public Vector3 center = Vector3.zero; public Vector3 size = Vector3.one; }
    public class MeshCollider : Collider { public Mesh sharedMesh; }
    public struct RaycastHit { public Vector3 point; public float distance; public Collider collider; }

    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets a flag, which stays true until Stop; Unity's isPlaying turns false once the
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }
    public class Animator : Behaviour { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
