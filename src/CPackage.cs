/*
 * Fetches versioned .pak packs and loose files, over HTTP or from the assets inside the app
 * archive, and stores them under Application.persistentDataPath, unpacking packs there. Each job
 * started by a public Down* or Add* call runs as a coroutine or a background thread. A job raises
 * m_InitCount when it starts, and when it ends it lowers the count and sets its name's progress to
 * 1. IsInitDone reports whether the count is back to zero, and GetWWWProgress reads the progress
 * of one name. Pack URLs and save names follow "name_big_mid_last.pak" built from a CVerInfo, and
 * version files hold those three numbers on three lines.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Collections;
using UnityEngine;
using Ionic;
using Ionic.Zip;

public class CPackage : MonoBehaviour
{
    public static CPackage s_Instance = null;
    /// <summary>
    /// Three-part version whose parts go into pak names in order; for example 1, 2, 3 gives
    /// "_1_2_3.pak".
    /// </summary>
    public class CVerInfo
    {
        public int m_Big;
        public int m_Mid;
        public int m_Last;
    }
    /// <summary>
    /// Filled from version files by NetVerInfo, NowVerInfo and PakVerInfo; m_NowVerInfo is also
    /// replaced by SaveNowVerInfo.
    /// </summary>
    public CVerInfo m_NetVerInfo = new CVerInfo();
    public CVerInfo m_NowVerInfo = new CVerInfo();
    public CVerInfo m_PakVerInfo = new CVerInfo();

    /// <summary>
    /// Progress from 0 to 1 keyed by pack or file name; for pack downloads the download phase
    /// covers 0 to 0.5.
    /// </summary>
    private Dictionary<string, float> m_WWWProgress = null;
    /// <summary>
    /// Number of jobs started and not yet finished. Each starter increments it, and the matching
    /// finish decrements it, sometimes on an unpack thread.
    /// </summary>
    private int m_InitCount = 0;

    void Awake()
    {
        s_Instance = this;

        m_WWWProgress = new Dictionary<string, float>();
        m_InitCount = 0;
    }

    void OnDestroy()
    {
        m_WWWProgress.Clear();
        s_Instance = null;
    }

    public static CPackage Instance()
    {
        return s_Instance;
    }
    /// <summary>
    /// Appends the persistent root to the shared builder without resetting it, so callers call
    /// ResetSB first and append "/" and the relative name after.
    /// </summary>
    public static void AddFileRoot()
    {
        CConstString.s_SB.Append(Application.persistentDataPath);
    }
    public static string GetFileRoot()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Android jar URL of the assets folder inside the archive at Application.dataPath; pak or file
    /// names are appended directly after the trailing slash.
    /// </summary>
    public static string GetWWWPackRoot()
    {
        CConstString.ResetSB();
        CConstString.s_SB.Append("jar:file://");
        CConstString.s_SB.Append(Application.dataPath);
        CConstString.s_SB.Append("!/assets/");
        string ret = CConstString.s_SB.ToString();
        return ret;
    }

    /// <summary>
    /// Reads persistentDataPath/Assets/Data/path. A missing file gives null, and so does JSON whose
    /// top level is not an object, because the cast uses as.
    /// </summary>
    public static SimpleJson.JsonObject LoadJson(string path)
    {
        path = GetFileRoot() + "/Assets/Data/" + path;
        if (!File.Exists(path))
        {
            Debug.Log("---------------------   Not Exist" + path);
            return null;
        }
        StreamReader sr = new StreamReader(path);
        string output = sr.ReadToEnd();
        SimpleJson.JsonObject ret = SimpleJson.SimpleJson.DeserializeObject(output) as SimpleJson.JsonObject;
        sr.Close();
        return ret;
    }
    /// <summary>
    /// Input layout: 5 bytes of LZMA properties, an 8-byte uncompressed length read with
    /// BitConverter, then the compressed data. The decoded bytes go into outstream, which is
    /// rewound to 0 so the next reader starts at the front.
    /// </summary>
    private static void DecompressStreamLZMA(byte[] indata, MemoryStream outstream)
    {
        MemoryStream inStream = new MemoryStream();
        inStream.Write(indata, 0, indata.Length);

        inStream.Position = 0;
        outstream.Position = 0;
        SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
        byte[] properties = new byte[5];
        inStream.Read(properties, 0, 5);
        byte[] fileLengthBytes = new byte[8];
        inStream.Read(fileLengthBytes, 0, 8);
        long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
        decoder.SetDecoderProperties(properties);
        decoder.Code(inStream, outstream, inStream.Length, fileLength, null);
        outstream.Flush();
        inStream.Close();
        decoder = null;
        outstream.Position = 0;
    }
    /// <summary>
    /// decpstream holds a name table followed by raw file bodies. Each table entry is a 4-byte name
    /// length, that many ASCII bytes, and a 4-byte body length; a name length of zero ends the
    /// table. The bodies follow in table order and are written to persistentDataPath/packname/name.
    /// </summary>
    private static void DecryptAndDecompress(string packname, MemoryStream decpstream)
    {
        int namelen = 0;
        byte[] lenbytes = null;
        string filename;
        int sourcelen = 0;
        List<string> namelst = new List<string>();
        List<int> sourcelst = new List<int>();
        int breaknum = 0;            //检查用，如果超过1000还没有停止,将中断

        decpstream.Position = 0;
        while (true)
        {
            // Caps the table at 1000 entries. With 1000 entries read, breaknum is 1000 and the
            // terminator is still accepted, but a 1001st entry fails the next check and the pack
            // is abandoned before any file is written.
            if (breaknum > 1000)     //检查用，如果超过1000还没有停止,将中断
            {
                decpstream.Close();
                Utility.LogError("DecryptAndDecompress Error!!!!!can't find div!");
                return;
            }
            lenbytes = new byte[4];
            decpstream.Read(lenbytes, 0, 4);
            namelen = System.BitConverter.ToInt32(lenbytes, 0);
            if (namelen == 0) break;        //结尾

            lenbytes = new byte[namelen];
            decpstream.Read(lenbytes, 0, namelen);
            filename = Encoding.ASCII.GetString(lenbytes);
            lenbytes = new byte[4];
            decpstream.Read(lenbytes, 0, 4);
            sourcelen = System.BitConverter.ToInt32(lenbytes, 0);
            namelst.Add(filename);
            sourcelst.Add(sourcelen);
            breaknum++;
        }
        //开始写文件
        string watchfile;
        string savefile;
        // Bodies start right after the terminator; now_c is the absolute stream offset of the next
        // body.
        long now_c = decpstream.Position;
        string savedir = GetFileRoot() + "/" + packname + "/";
        Directory.CreateDirectory(savedir);
        // Full path of the target root, which every resolved file path must start with.
        string saveroot = Path.GetFullPath(savedir);

        lenbytes = decpstream.GetBuffer();
        breaknum = 0;
        for (int i = 0; i < namelst.Count; i++)
        {
            watchfile = namelst[i];
            sourcelen = sourcelst[i];
            savefile = Path.GetFullPath(savedir + watchfile);
            // A name that resolves outside the root, such as one climbing out with "..", is
            // skipped. Its length is still added to now_c so that later bodies stay aligned with
            // their names.
            if (!savefile.StartsWith(saveroot, StringComparison.Ordinal))
            {
                Utility.LogError("DecryptAndDecompress invalid file name:" + watchfile);
                now_c = now_c + sourcelen;
                continue;
            }
            // For "maps/a.bin" the part up to the last slash, "maps/", is created under savedir
            // before the file is written.
            int dicnum = watchfile.LastIndexOf("/");
            if (dicnum != -1)
            {
                string temp = savedir + watchfile.Remove(dicnum + 1, watchfile.Length - dicnum - 1);
                if (!Directory.Exists(temp))
                {
                    Directory.CreateDirectory(temp);
                }
            }
            FileStream binout = new FileStream(savefile, FileMode.Create);
            // GetBuffer exposes the stream's underlying array, so bodies are copied from it at
            // now_c without reading the stream again.
            binout.Write(lenbytes, (int)now_c, sourcelen);
            binout.Flush();
            binout.Close();
            now_c = now_c + sourcelen;
        }
        // Equality means the table's lengths accounted for every byte to the end of the stream;
        // the logged Position is where the table ended.
        if (decpstream.Length == now_c)
        {
            Utility.Log("Load Success!!!" + packname + decpstream.Length + " " + decpstream.Position);
        }
        else
        {
            Utility.Log("Load Faild!!!" + packname + decpstream.Length + " " + decpstream.Position);
        }
    }
    /// <summary>
    /// 获取包，下载
    /// </summary>
    /// <param name="url">网站地址</param>
    /// <param name="packname">名字</param>
    /// <param name="ver">版本号</param>
    public void DownPackageHttp(string url, string packname, CVerInfo ver)
    {
        // Starts the zip flow, in which the pak is downloaded, saved and then unpacked on a
        // background thread.
        StartCoroutine(WWWZipPackage(url, true, packname, ver));
    }

    public void DownPackageLocal(string packname, CVerInfo ver)
    {
        // The local variant reads the pak from the app's assets and passes checkurl false, so no
        // CheckHttp probe is made.
        string url = GetWWWPackRoot();
        StartCoroutine(WWWZipPackage(url, false, packname, ver));
    }

    string m_NowProgName;

    string m_NowSaveName;
    Thread m_UnPackThread;
    string m_RootName;
    string m_UnpackFile;

    /// <summary>
    /// LZMA flow: downloads into memory, decodes, and splits the result with DecryptAndDecompress
    /// into persistentDataPath/packname. Progress goes from 0 to 0.5 while downloading, 0.8 after
    /// decoding, 0.9 after writing, then 1. A failed probe skips straight to progress 1.
    /// </summary>
    IEnumerator WWWPackage(string url, bool checkurl, string packname, CVerInfo ver)
    {
        m_InitCount++;
        string httppath = string.Format("{0}{1}_{2}_{3}_{4}.pak", url, packname, ver.m_Big, ver.m_Mid, ver.m_Last);
        m_WWWProgress[packname] = 0.0f;
        m_NowProgName = packname;
        if (!checkurl || CheckHttp(httppath))
        {
            WWW www = new WWW(httppath);
            while (!www.isDone)
            {
                m_WWWProgress[packname] = (www.progress / 2.0f);
                yield return new WaitForSeconds(0.1f);
            }
            if (www.error != null)
            {
                Utility.Log("no package" + httppath);
            }
            else
            {
                //一般解压会比较耗时间，等下一帧来做
                yield return new WaitForSeconds(0.1f);
                MemoryStream decpstream = new MemoryStream();
                DecompressStreamLZMA(www.bytes, decpstream);
                m_WWWProgress[packname] = 0.8f;
                // Dropping the reference before the collection lets the downloaded bytes be
                // reclaimed before the bodies are written.
                www = null;     //释放www
                System.GC.Collect();

                //解压也会比较耗时间，等下一帧来做
                yield return new WaitForSeconds(0.1f);
                DecryptAndDecompress(packname, decpstream);
                m_WWWProgress[packname] = 0.9f;
                decpstream.Close();
                System.GC.Collect();
            }
        }
        // Also reached after a failed probe or download, so the counter is balanced on those
        // paths.
        m_WWWProgress[packname] = 1.0f;
        m_InitCount--;
    }
    /// <summary>
    /// Zip flow: the pak is downloaded and saved as persistentDataPath/name_big_mid_last.pak, then
    /// DoUnPack unpacks it on a background thread into persistentDataPath/packname. When the probe
    /// or download fails, an earlier saved copy of the same version is unpacked instead. With no
    /// such copy, the job ends here with progress 1.
    /// </summary>
    IEnumerator WWWZipPackage(string url, bool checkurl, string packname, CVerInfo ver)
    {
        m_InitCount++;
        bool inthread = false;
        string httppath = string.Format("{0}{1}_{2}_{3}_{4}.pak", url, packname, ver.m_Big, ver.m_Mid, ver.m_Last);
        m_RootName = CPackage.GetFileRoot() + "/" + packname;
        string savepath = CPackage.GetFileRoot() + string.Format("/{0}_{1}_{2}_{3}.pak", packname, ver.m_Big, ver.m_Mid, ver.m_Last);
        print(httppath);
        print(savepath);
        m_WWWProgress[packname] = 0.0f;
        m_NowProgName = packname;
        // Set when a pak of this exact version exists at savepath, either just written or left
        // from an earlier run.
        bool isinlocal = false;
        if (!checkurl || CheckHttp(httppath))
        {
            WWW www = new WWW(httppath);
            while (!www.isDone)
            {
                m_WWWProgress[packname] = (www.progress / 2.0f);
                yield return new WaitForSeconds(0.1f);
            }
            if (!string.IsNullOrEmpty(www.error))
            {
                Utility.Log("www.error:" + www.error);
                Utility.Log("no package" + httppath);

                if (File.Exists(savepath)) isinlocal = true;
            }
            else
            {
                m_WWWProgress[packname] = 0.5f;
                //一般解压会比较耗时间，等下一帧来做
                yield return new WaitForSeconds(0.1f);
                File.WriteAllBytes(savepath, www.bytes);
                m_UnpackFile = savepath;
                isinlocal = true;
            }
        }
        else
        {
            //没有更新文件，使用已有文件
            if (File.Exists(savepath))
            {
                isinlocal = true;
            }
        }
        if (isinlocal)
        {
            m_WWWProgress[packname] = 0.5f;
            //一般解压会比较耗时间，等下一帧来做
            yield return new WaitForSeconds(0.1f);
            m_UnpackFile = savepath;
            // A newly created Thread is never alive, so Start always runs. The thread's DoUnPack
            // sets progress to 1 and decrements the counter.
            m_UnPackThread = new Thread(() => DoUnPack(savepath, CPackage.GetFileRoot() + "/" + packname, packname));
            m_UnPackThread.IsBackground = true;
            if (!m_UnPackThread.IsAlive)
            {
                m_UnPackThread.Start();
            }
            inthread = true;
        }
        // Once the thread owns the finish, this coroutine must not also set progress 1 or
        // decrement, or the job would be counted down twice.
        if (!inthread)
        {
            m_WWWProgress[packname] = 1.0f;
            m_InitCount--;
        }
    }

    /// <summary>
    /// 给客户端下载的可解压脚本包
    /// </summary>
    /// <param name="url">地址</param>
    /// <param name="checkurl">是否检测</param>
    /// <param name="packname">名字</param>
    /// <param name="ver">版本号</param>
    public void DownScript(string url, bool checkurl, string packname, CVerInfo ver)
    {
        StartCoroutine(LoadScript(url, checkurl, packname, ver));
    }
    IEnumerator LoadScript(string url, bool checkurl, string packname, CVerInfo ver)
    {
        m_InitCount++;
        string httppath = string.Format("{0}{1}_{2}_{3}_{4}.pak", url, packname, ver.m_Big, ver.m_Mid, ver.m_Last);
        string savepath = CPackage.GetFileRoot() + string.Format("/{0}_{1}_{2}_{3}.pak", packname, ver.m_Big, ver.m_Mid, ver.m_Last);
        m_WWWProgress[packname] = 0.0f;
        m_NowProgName = packname;
        bool isinlocal = false;
        if (!checkurl || CheckHttp(httppath))
        {
            WWW www = new WWW(httppath);
            while (!www.isDone)
            {
                m_WWWProgress[packname] = 0.5f;
                yield return new WaitForSeconds(0.1f);
            }
            if (www.error != null)
            {
                Utility.Log("no package" + httppath);
                if (File.Exists(savepath)) isinlocal = true;
            }
            else
            {
                m_WWWProgress[packname] = 0.5f;
                //一般解压会比较耗时间，等下一帧来做
                yield return new WaitForSeconds(0.1f);
                File.WriteAllBytes(savepath, www.bytes);
            }
        }
        else
        {
            //没有更新文件，使用已有文件
            if (File.Exists(savepath))
                isinlocal = true;
        }
        // An existing local copy only adds a short wait before the job is marked done.
        if (isinlocal)
        {
            m_WWWProgress[packname] = 0.5f;
            //一般解压会比较耗时间，等下一帧来做
            yield return new WaitForSeconds(0.1f);
        }
        m_WWWProgress[packname] = 1.0f;
        m_InitCount--;
    }

    /// <summary>
    /// A name never started gives 0, because TryGetValue sets the out value to the default when the
    /// key is missing.
    /// </summary>
    public float GetWWWProgress(string packname)
    {
        float ret = 0;
        m_WWWProgress.TryGetValue(packname, out ret);
        return ret;
    }

    /// <summary>
    /// Reads persistentDataPath/filename as three lines: big, mid and last. A missing file, fewer
    /// than three lines or a line that is not a number resets all three parts to 0.
    /// </summary>
    void InitVerInfo(CVerInfo verinfo, string filename)
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string filepath = CConstString.s_SB.ToString();

        try
        {
            string[] data = File.ReadAllLines(filepath);
            verinfo.m_Big = int.Parse(data[0]);
            verinfo.m_Mid = int.Parse(data[1]);
            verinfo.m_Last = int.Parse(data[2]);
        }
        catch (Exception)
        {
            verinfo.m_Big = 0;
            verinfo.m_Mid = 0;
            verinfo.m_Last = 0;
        }
    }
    /// <summary>
    /// Writes the three parts as three lines, and any write failure is ignored.
    /// </summary>
    void SaveResVer(CVerInfo verinfo, string filename)
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string filepath = CConstString.s_SB.ToString();

        try
        {
            string[] data = new string[3];
            data[0] = verinfo.m_Big.ToString();
            data[1] = verinfo.m_Mid.ToString();
            data[2] = verinfo.m_Last.ToString();
            File.WriteAllLines(filepath, data);
        }
        catch (Exception)
        {
        }
    }
    public void NetVerInfo(string filename)
    {
        InitVerInfo(m_NetVerInfo, filename);
    }
    public void PakVerInfo(string filename)
    {
        InitVerInfo(m_PakVerInfo, filename);
    }
    public void NowVerInfo(string filename)
    {
        InitVerInfo(m_NowVerInfo, filename);
    }
    public void SaveNowVerInfo(CVerInfo verinfo, string filename)
    {
        // The passed object itself becomes m_NowVerInfo, so later changes the caller makes to it
        // show up here.
        m_NowVerInfo = verinfo;
        SaveResVer(verinfo, filename);
    }
    /// <summary>
    /// Synchronous probe with a 5000 ms timeout and caching disabled, which blocks the calling
    /// coroutine until a response arrives. Any exception, including one for an HTTP error status,
    /// counts as the file being absent.
    /// </summary>
    bool CheckHttp(string httpurl)
    {
        try
        {
            System.Net.WebRequest req = System.Net.HttpWebRequest.Create(httpurl);
            req.Timeout = 5000;
            System.Net.HttpWebResponse response;
            System.Net.Cache.RequestCachePolicy policy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            req.CachePolicy = policy;
            response = (System.Net.HttpWebResponse)req.GetResponse();
            response.Close();
            return true;
        }
        catch (Exception ex)
        {
            Utility.Log("CheckHttp Except:" + ex.Message);
            return false;
        }
    }

    public void DownFormHttp(string url, string filename)
    {
        StartCoroutine(LoadHttp(url, true, filename));
    }
    public void DownFormPack(string filename)
    {
        string url = GetWWWPackRoot();
        StartCoroutine(LoadHttp(url, false, filename));
    }

    IEnumerator LoadHttp(string url, bool checkurl, string filename)
    {
        if (m_WWWProgress.ContainsKey(filename))
        {
            m_WWWProgress[filename] = 0.0f;
        }
        else
        {
            m_WWWProgress.Add(filename, 0.0f);
        }
        m_NowProgName = filename;
        m_InitCount++;

        CConstString.ResetSB();
        CConstString.s_SB.Append(url);
        CConstString.s_SB.Append(filename);
        string httpurl = CConstString.s_SB.ToString();

        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string savepath = CConstString.s_SB.ToString();
        {
            WWW www = new WWW(httpurl);
            while (!www.isDone)
            {
                m_WWWProgress[filename] = www.progress;
                yield return new WaitForSeconds(0.1f);
            }
            m_WWWProgress[filename] = 1.0f;
            if (www.error != null || www.bytesDownloaded == 0)
            {
                Utility.Log("download error:" + httpurl);
            }
            else
            {
                File.WriteAllBytes(savepath, www.bytes);
            }
        }
        m_WWWProgress[filename] = 1.0f;
        m_InitCount--;
    }
    /// <summary>
    /// 从本地包拷贝文件到持久化目录
    /// </summary>
    /// <param name="path">文件路径</param>
    /// <param name="filename">文件名</param>
    public void DownStreamingAssets(string path, string filename)
    {
        string url = GetWWWPackRoot();
        StartCoroutine(LoadAssets(url, path, false, filename));
    }
    IEnumerator LoadAssets(string urlroot, string path, bool checkurl, string filename)
    {
        // The source is urlroot + path + filename and the target is persistentDataPath/ + path +
        // filename. A non-empty path therefore needs its own trailing slash: path "Data/" and
        // filename "a.txt" give .../Data/a.txt.
        string url = urlroot + path;
        if (m_WWWProgress.ContainsKey(filename))
        {
            m_WWWProgress[filename] = 0.0f;
        }
        else
        {
            m_WWWProgress.Add(filename, 0.0f);
        }
        m_NowProgName = filename;
        m_InitCount++;
        CConstString.ResetSB();
        CConstString.s_SB.Append(url);
        CConstString.s_SB.Append(filename);
        string httpurl = CConstString.s_SB.ToString();
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        if (path.Length > 0)
        {
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(path);
        }
        else
        {
            CConstString.s_SB.Append("/");
        }
        CConstString.s_SB.Append(filename);
        string savepath = CConstString.s_SB.ToString();
        {
            WWW www = new WWW(httpurl);

            while (!www.isDone)
            {
                m_WWWProgress[filename] = www.progress;
                yield return new WaitForSeconds(0.1f);
            }
            m_WWWProgress[filename] = 1.0f;
            if (www.error != null || www.bytesDownloaded == 0)
            {
                Utility.Log("download error:" + httpurl);
            }
            else
            {
                // Creates persistentDataPath/path first, because the target folder may not exist
                // yet.
                string newdir = GetFileRoot() + "/" + path;
                if (!Directory.Exists(newdir)) Directory.CreateDirectory(newdir);
                File.WriteAllBytes(savepath, www.bytes);
            }
        }
        m_WWWProgress[filename] = 1.0f;
        m_InitCount--;
    }

    /// <summary>
    /// 是否初始化完成
    /// </summary>
    /// <returns>true表示已完成</returns>
    public bool IsInitDone()
    {
        // Zero means every started job has finished, and it is also true before any job has
        // started.
        return (m_InitCount == 0);
    }

    /// <summary>
    /// 是否文件存在
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public bool CheckFileExists(string filename)
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string watchfs = CConstString.s_SB.ToString();
        if (File.Exists(watchfs)) return true;
        return false;
    }
    /// <summary>
    /// 增加一个lua地图文件包
    /// </summary>
    /// <param name="filename"></param>
    public bool AddNewLuaPack(string filename)
    {
        // Only checks that persistentDataPath/filename exists, and returns false without counting
        // when it is missing. The thread it starts does nothing but mark progress 1 and decrement
        // the counter.
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string watchfs = CConstString.s_SB.ToString();

        Utility.Log("AddNewLuaPack:" + watchfs);
        if (!File.Exists(watchfs))
        {
            return false;
        }
        m_WWWProgress[filename] = 0.0f;
        m_InitCount++;

        m_NowProgName = filename;
        m_NowSaveName = watchfs;
        m_UnPackThread = new Thread(() => DoAddNewLua(filename));
        m_UnPackThread.IsBackground = true;
        if (!m_UnPackThread.IsAlive)
        {
            m_UnPackThread.Start();
        }
        return true;
    }

    void DoAddNewLua(string progName)
    {
        m_WWWProgress[progName] = 1.0f;
        m_InitCount--;
    }
    /// <summary>
    /// 增加一个Asset包 预制，图片，声音，说话 北边已经下载过来了。
    /// </summary>
    /// <param name="filename"></param>
    public bool AddNewAssetPack(string filename)
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        string watchfs = CConstString.s_SB.ToString();
        // The unpack root is the part of filename before the first '_', so "ui_1_2_3.pak" unpacks
        // into persistentDataPath/ui. A name without '_' makes IndexOf return -1, and Substring
        // then throws.
        int ret = filename.IndexOf('_');
        string rootname = filename.Substring(0, ret);
        m_RootName = CPackage.GetFileRoot() + "/" + rootname;
        Utility.Log("AddNewAssetPack:" + watchfs);
        if (!File.Exists(watchfs))
        {
            Utility.LogError("AddNewAssetPack no file:" + watchfs);
            return false;
        }
        m_WWWProgress[filename] = 0.0f;
        m_InitCount++;

        m_NowProgName = filename;
        m_UnpackFile = watchfs;
        // Copied into a local so the lambda keeps this call's root even if a later call reassigns
        // m_RootName.
        string unpackRoot = m_RootName;
        m_UnPackThread = new Thread(() => DoUnPack(watchfs, unpackRoot, filename));
        m_UnPackThread.IsBackground = true;
        if (!m_UnPackThread.IsAlive)
        {
            m_UnPackThread.Start();
        }
        return true;
    }

    // Each unpack thread gets its own file, root and progress name, so a later pack started meanwhile
    // does not change them.
    void DoUnPack(string unpackFile, string rootName, string progName)
    {
        // Runs on the background thread started by WWWZipPackage or AddNewAssetPack, and ends the
        // job that call counted.
        print("unpack file:" + unpackFile);
        ZipUtil.Unzip(unpackFile, rootName);
        m_WWWProgress[progName] = 1.0f;
        m_InitCount--;
    }
}
