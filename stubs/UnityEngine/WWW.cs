// Stand-in for Unity's engine API: WWW. Reads file paths (plain, file://, jar:file://DIR!/PATH read as DIR/PATH) and http(s) URLs
// on a worker thread; a coroutine yielding it waits until isDone.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Url;
        volatile bool m_Done;
        volatile string m_Error;
        byte[] m_Bytes;
        long m_Downloaded, m_Total = -1;
        // When set, an http(s) address's scheme and host are replaced by it (e.g. file:///DIR), so a run can serve a coded address.
        public static string s_Redirect;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            m_Url = url;
            Thread t = new Thread(() => Fetch(postData)) { IsBackground = true, Name = "WWW" };
            t.Start();
        }

        public string url { get { return m_Url; } }
        public bool isDone { get { return m_Done; } }
        public override bool keepWaiting { get { return !m_Done; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public float progress { get { if (m_Done) return 1f; long total = Interlocked.Read(ref m_Total); return total > 0 ? (float)Interlocked.Read(ref m_Downloaded) / total : 0f; } }
        public int bytesDownloaded { get { return (int)Interlocked.Read(ref m_Downloaded); } }
        public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
        public string text { get { return m_Done && m_Bytes != null ? Encoding.UTF8.GetString(StripBom(m_Bytes)) : ""; } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(m_Url) }; t.LoadImage(bytes); return t; } }
        public AssetBundle assetBundle { get { return m_Done && m_Error == null ? AssetBundle.FromBytes(bytes, m_Url) : null; } }
        public void Dispose() { }

        static byte[] StripBom(byte[] b) { return b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? ((Func<byte[]>)(() => { byte[] r = new byte[b.Length - 3]; Array.Copy(b, 3, r, 0, r.Length); return r; }))() : b; }

        internal static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase))
            {
                string s = url.Substring("jar:file://".Length);
                int bang = s.IndexOf('!');
                return bang < 0 ? s : Path.Combine(s.Substring(0, bang), s.Substring(bang + 1).TrimStart('/'));
            }
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return Uri.UnescapeDataString(url.Substring("file://".Length));
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) return null;
            return url;
        }

        void Fetch(byte[] postData)
        {
            try
            {
                string url = s_Redirect == null ? m_Url : System.Text.RegularExpressions.Regex.Replace(m_Url, "^https?://[^/]*", s_Redirect);
                string local = LocalPath(url);
                if (local != null)
                {
                    if (!File.Exists(local)) { m_Error = "Couldn't open file " + local; return; }
                    byte[] b = File.ReadAllBytes(local);
                    Interlocked.Exchange(ref m_Total, b.Length);
                    Interlocked.Exchange(ref m_Downloaded, b.Length);
                    m_Bytes = b;
                    return;
                }
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Timeout = 30000;
                if (postData != null)
                {
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    using (Stream s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
                }
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                using (Stream s = resp.GetResponseStream())
                {
                    Interlocked.Exchange(ref m_Total, resp.ContentLength);
                    MemoryStream ms = new MemoryStream();
                    byte[] buf = new byte[16384];
                    int n;
                    while ((n = s.Read(buf, 0, buf.Length)) > 0) { ms.Write(buf, 0, n); Interlocked.Add(ref m_Downloaded, n); }
                    m_Bytes = ms.ToArray();
                }
            }
            catch (WebException e)
            {
                HttpWebResponse r = e.Response as HttpWebResponse;
                m_Error = r != null ? ((int)r.StatusCode + " " + r.StatusDescription) : e.Message;
            }
            catch (Exception e) { m_Error = e.Message; }
            finally { m_Done = true; }
        }
    }
}
