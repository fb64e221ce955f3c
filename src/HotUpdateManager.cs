/*
 * Drives a resource hot-update as a chain of coroutines. StartUpdateRes downloads the login
 * config, then the server version file, and loads the bundled and current version records through
 * CPackage. CompareVerInfo turns the three versions into a list of update index files or a bundled
 * pack, ParseUpdateInfo expands index files into resource names, and UpdateResource downloads them
 * and records the new version. Between stages the code only sets m_curUpdateStep, so the next
 * stage starts when StartCompareVerInfo, StartParseFiles or BeginUpdateRes is called. Any stage
 * can end the run through UpdateFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Client.LuaSystem;
using Ionic.Zip;
using UnityEngine;
using SimpleJson;
using UnityEngine.Rendering;
using System.Security.Cryptography;

public class HotUpdateManager : MonoBehaviour
{
    public delegate void Callback();

    /// <summary>
    /// Each value names the stage just reached. CompareRes, GetFileList and AskIsDonwload wait for
    /// a public method call to continue, and FINISH is always set together with CurUpdateResult.
    /// </summary>
    public enum UpdateStep
    {
        NONE,
        CheckVersion,
        GetFileList,
        CompareRes,
        AskIsDonwload,
        DownloadRes,
        CheckRes,
        CopyRes,
        CleanCache,
        FINISH
    }

    public enum UpdateResult
    {
        NONE,
        Success,
        Error
    }

    public class VersioData
    {
        public string resversion { get; set; }

        public string appversion { get; set; }
    }

    public class UpdateData
    {
        public string type;
        public string url;
        public string md5;
        public int size;
        public string ver;
        public int must;

        public UpdateData(string Type, string Url, string Md5, int Size, string Ver, int Must)
        {
            this.type = Type;
            this.md5 = Md5;
            this.size = Size;
            this.ver = Ver;
            this.must = Must;
            if (!Url.StartsWith("http://"))
            {
                Url = "http://" + Url;
            }
            this.url = Url;
        }
    }

    UpdateStep m_curUpdateStep = UpdateStep.NONE;

    long m_totalNeedDownloadSize;    //表示当前的要下载的大小
    long m_arealdyDownloadSize;      //表示已经下载了的大小

    /// <summary>
    /// Failure count shared by ParseUpdateInfo and UpdateResource. It only grows, so five failed
    /// downloads across both stages end the run with Error.
    /// </summary>
    long errrorCount = 0;

    public UpdateStep CurUpdateStep
    {
        get { return m_curUpdateStep; }
    }

    public long DownloadTotalSize
    {
        get { return m_totalNeedDownloadSize; }
    }

    public long CurDownloadSize
    {
        get { return m_arealdyDownloadSize; }
    }

    UpdateResult m_curUpdateResult = UpdateResult.NONE;

    public UpdateResult CurUpdateResult
    {
        get { return m_curUpdateResult; }
    }

    List<UpdateData> checkURL = new List<UpdateData>();
    List<string> m_DownLoadList = new List<string>();
    List<string> m_HttpDownList = new List<string>();

    /// <summary>
    /// Static, so the version read by ReadVersionData is shared by all instances and used by
    /// WriteVersionData.
    /// </summary>
    static VersioData m_version = new VersioData();

    void Start()
    {
    }

    void Updae()
    {
    }

    static Callback callFunc = null;
    
    /// <summary>
    /// Returns the MD5 of the file as 32 uppercase hex digits: BitConverter writes "AB-CD" style
    /// pairs and the dashes are removed. Any exception is logged and gives an empty string.
    /// </summary>
    public static string GetMD5Hash(string pathName)
    {
        string result = string.Empty;
        string hex = string.Empty;
        try
        {
            FileStream stream = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            byte[] buffer = provider.ComputeHash(stream);
            stream.Close();
            hex = BitConverter.ToString(buffer);
            hex = hex.Replace("-", string.Empty);
            result = hex;
        }
            catch (Exception e)
        {
            Utility.LogError("read md5 file error :" + pathName + " e: " + e);
        }
        return result;
    }

    /// <summary>
    /// When pakverinfo.info already exists it is only loaded, and the step is left unchanged.
    /// Otherwise it is fetched from the pack root and saved, and a fresh nowverinfo.info of three
    /// "0" lines is written. The current version then reads as 0.0.0, so any nonzero pack version
    /// triggers the pack download in CompareVerInfo.
    /// </summary>
    IEnumerator StartDownLoadPackInfo()
    {
        string savefilepath = "pakverinfo.info";
        string resPath = ResourceManager.Instance().getPersistentPath(savefilepath);
        string packPath = ResourceManager.Instance().getPersistentPath("nowverinfo.info");
        if (File.Exists(resPath))
        {
            CPackage.Instance().PakVerInfo(savefilepath);
        }
        else
        {
            string packwwwPath = CPackage.GetWWWPackRoot() + savefilepath;

            WWW www = null;
            try
            {
                www = new WWW(packwwwPath);
            }
            catch (Exception e)
            {
                Utility.Log(e.ToString());
            }
            yield return www;

            if (www == null || string.IsNullOrEmpty(www.error) == false)
            {
                UpdateFinished(UpdateResult.Error);
                yield break;
            }

            File.WriteAllBytes(resPath, www.bytes);
            CPackage.Instance().PakVerInfo(savefilepath);

            string[] lines = { "0", "0", "0" };
            File.WriteAllLines(packPath, lines);
            CPackage.Instance().NowVerInfo("nowverinfo.info");
            m_curUpdateStep = UpdateStep.CompareRes;
        }
    }

    IEnumerator StartDwonLoadNetInfo()
    {
        WWW wwwUpdate = null;
        int nTryLoadUpdateInfo = 3;
        bool bLoadUpdateInfo = false;
        string netfileName = "netverinfo.info";
        string packInfo = ResourceManager.Instance().getPersistentPath("pakverinfo.info");
        string nowInfo = ResourceManager.Instance().getPersistentPath("nowverinfo.info");
        // Up to three attempts are made, and each failure, including a constructor exception,
        // costs one try.
        while (nTryLoadUpdateInfo > 0)
        {
            try
            {
                string updateURL = ResourceManager.Instance().GetUpdateUrl() + netfileName;
                wwwUpdate = new WWW(updateURL);
            }
            catch (Exception e)
            {
                Utility.Log(e.ToString());
            }
            yield return wwwUpdate;

            if (wwwUpdate == null || string.IsNullOrEmpty(wwwUpdate.error) == false)
            {
                nTryLoadUpdateInfo--;
                continue;
            }
            else
            {
                bLoadUpdateInfo = true;
                break;
            }
        }
        if (wwwUpdate == null || bLoadUpdateInfo == false)
        {
            Utility.LogError("Update Resource Fail" + wwwUpdate.error);
            UpdateFinished(UpdateResult.Error);
            yield break;
        }
        string netVerFileName = ResourceManager.Instance().getPersistentPath(netfileName);
        File.WriteAllBytes(netVerFileName, wwwUpdate.bytes);

        CPackage.Instance().NetVerInfo(netfileName);
        packInfo = ResourceManager.Instance().getPersistentPath("pakverinfo.info");
        nowInfo = ResourceManager.Instance().getPersistentPath("nowverinfo.info");
        // The bundled version file is fetched only when neither local version file exists; if just
        // one exists, both are still loaded by name.
        if (File.Exists(packInfo) == false && File.Exists(nowInfo) == false)
        {
            StartCoroutine(StartDownLoadPackInfo());
        }
        else
        {
            CPackage.Instance().PakVerInfo("pakverinfo.info");
            CPackage.Instance().NowVerInfo("nowverinfo.info");
            m_curUpdateStep = UpdateStep.CompareRes;
        }
    }

    public void StartCompareVerInfo()
    {
        StartCoroutine(CompareVerInfo());
    }

    IEnumerator CompareVerInfo()
    {
        yield return null;

        CPackage.CVerInfo netver = CPackage.Instance().m_NetVerInfo;
        CPackage.CVerInfo nowver = CPackage.Instance().m_NowVerInfo;
        CPackage.CVerInfo pakver = CPackage.Instance().m_PakVerInfo;

        // Versions are packed as Big*1000000 + Mid*1000 + Last, e.g. 1.2.3 gives 1002003, which
        // assumes Mid and Last stay below 1000.
        long nowVerNo = nowver.m_Big * 1000000 + nowver.m_Mid * 1000 + nowver.m_Last;
        long pakVerNo = pakver.m_Big * 1000000 + pakver.m_Mid * 1000 + pakver.m_Last;
        long netVerNo = netver.m_Big * 1000000 + netver.m_Mid * 1000 + netver.m_Last;

        // Cases are checked in order. A bundled pack newer than the current version is fetched
        // from the pack root. A higher net major or minor number queues one index file,
        // Update_B_0_0 for a major change or Update_B_M_0 for a minor one. A higher last number
        // alone queues one file per step.
        if (nowVerNo < pakVerNo)
        {
            
            string packPath = CPackage.GetWWWPackRoot();
            string pakUpdate = string.Format("Assets_{0}_{1}_{2}.pak", pakver.m_Big, pakver.m_Mid, pakver.m_Last);
            m_DownLoadList.Add(packPath + pakUpdate);
            m_curUpdateStep = UpdateStep.AskIsDonwload;
        }
        else if (netver.m_Big > nowver.m_Big || netver.m_Mid > nowver.m_Mid)
        {
            m_HttpDownList.Clear();
            if (netver.m_Big > nowver.m_Big)
            {
                string updateVerFileName = string.Format("Update_{0}_{1}_{2}.info", netver.m_Big, 0, 0);
                m_HttpDownList.Add(updateVerFileName);
            }
            else
            {
                string updateVerFileName = string.Format("Update_{0}_{1}_{2}.info", nowver.m_Big, netver.m_Mid, 0);
                m_HttpDownList.Add(updateVerFileName);
            }
            m_curUpdateStep = UpdateStep.GetFileList;
        }
        else if (netver.m_Big == nowver.m_Big && netver.m_Mid == nowver.m_Mid && netver.m_Last > nowver.m_Last)
        {
            m_HttpDownList.Clear();
            // Files are queued newest first: current 1.2.3 and net 1.2.5 give Update_1_2_5.info,
            // then Update_1_2_4.info.
            for (int i = netver.m_Last; i >= (nowver.m_Last + 1); i--)
            {
                string updateVerFileName = string.Format("Update_{0}_{1}_{2}.info", nowver.m_Big, nowver.m_Mid, i);
                m_HttpDownList.Add(updateVerFileName);
            }
            m_curUpdateStep = UpdateStep.GetFileList;
        }
        else
        {
            Utility.Log("All Over");
            UpdateFinished(UpdateResult.Success);
        }
    }

    IEnumerator UpdateResource()
    {
        yield return null;

        string url = ResourceManager.Instance().GetUpdateUrl();
        // Count is read on each pass, so entries appended on failure are retried at the end of the
        // list.
        for (int i = 0; i < m_DownLoadList.Count; i++)
        {
            string partFile = m_DownLoadList[i];
            // The bundled package is listed by its full pack-root address, the rest by name on the update server.
            WWW wwwUpdateInfo = new WWW(partFile.Contains("://") ? partFile : url + partFile);
            yield return wwwUpdateInfo;

            if (wwwUpdateInfo == null || string.IsNullOrEmpty(wwwUpdateInfo.error) == false)
            {
                errrorCount++;
                m_DownLoadList.Add(partFile);
                Utility.LogError("Update Resource Fail" + wwwUpdateInfo.error);
                if (errrorCount >= 5)
                {
                    UpdateFinished(UpdateResult.Error);
                    yield break;
                }
                continue;
            }
            if (partFile.Contains("://"))
            {
                partFile = Path.GetFileName(partFile);
            }
            // Each file name needs an underscore; with none, IndexOf returns -1 and Substring
            // throws. For Assets_1_2_3.pak the prefix is Assets.
            int index = partFile.IndexOf('_');
            string portRes = partFile.Substring(0,index);
            string resPath = ResourceManager.Instance().getPersistentPath(portRes);

            string filePath = ResourceManager.Instance().getPersistentPath(partFile);
            // The name comes from a downloaded index, so the resolved path is checked against the
            // persistent folder before writing. A name with .. that leaves that folder stops the
            // whole update with Error.
            if (!IsInsideFolder(ResourceManager.Instance().getPersistentPath(string.Empty), filePath))
            {
                Utility.LogError("Update Resource Fail, invalid file name: " + partFile);
                UpdateFinished(UpdateResult.Error);
                yield break;
            }
            File.WriteAllBytes(filePath, wwwUpdateInfo.bytes);
            CPackage.Instance().AddNewAssetPack(partFile);
        }
        StartCoroutine(CheckInitOver());
    }

    private static bool IsInsideFolder(string folder, string path)
    {
        // Both paths are made absolute and the root gets exactly one trailing separator, so
        // "/data/p2/f" does not pass as inside "/data/p". An empty folder means the current
        // directory, and the comparison is case-sensitive.
        string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// Polls once a second until CPackage reports initialization done, then stores the net version
    /// as current and reports Success; there is no time limit.
    /// </summary>
    IEnumerator CheckInitOver()
    {
        yield return new WaitForSeconds(1.0f);
        while (CPackage.Instance().IsInitDone() == false)
        {
            yield return new WaitForSeconds(1.0f);
        }

        Utility.Log("All Over");
        WriteNowVer();
        UpdateFinished(UpdateResult.Success);
    }

    IEnumerator ParseUpdateInfo()
    {
        yield return null;

        string url = ResourceManager.Instance().GetUpdateUrl();
        // Failed index files are appended again and retried at the end. Each line of a saved index
        // file is taken as one resource name for UpdateResource.
        for (int i = 0; i < m_HttpDownList.Count; i++)
        {
            string updateFileName = m_HttpDownList[i];
            WWW wwwUpdateInfo = new WWW(url + updateFileName);
            yield return wwwUpdateInfo;

            if (wwwUpdateInfo == null || string.IsNullOrEmpty(wwwUpdateInfo.error) == false)
            {
                errrorCount++;
                m_HttpDownList.Add(updateFileName);
                Utility.LogError("Update Resource Fail" + wwwUpdateInfo.error);
                if (errrorCount >= 5)
                {
                    UpdateFinished(UpdateResult.Error);
                    yield break;
                }
                continue;
            }
            string filePath = ResourceManager.Instance().getPersistentPath(updateFileName);
            File.WriteAllBytes(filePath, wwwUpdateInfo.bytes);

            string[] allText = File.ReadAllLines(filePath);
            for (int index = 0; index < allText.Length; index++)
            {
                m_DownLoadList.Add(allText[index]);
            }
        }
        m_curUpdateStep = UpdateStep.AskIsDonwload;
    }

    public void BeginUpdateRes()
    {
        m_curUpdateStep = UpdateStep.DownloadRes;
        StartCoroutine(UpdateResource());
    }

    public void StartParseFiles()
    {
        StartCoroutine(ParseUpdateInfo());
    }

    /// <summary>
    /// Only records the outcome; it does not stop running coroutines.
    /// </summary>
    public void UpdateFinished(UpdateResult result)
    {
        m_curUpdateStep = UpdateStep.FINISH;
        m_curUpdateResult = result;
    }

    /// <summary>
    /// Copies the net version object into the current slot and saves it as nowverinfo.info, so the
    /// next run compares against it.
    /// </summary>
    public void WriteNowVer()
    {
        CPackage.Instance().m_NowVerInfo = CPackage.Instance().m_NetVerInfo;
        CPackage.Instance().SaveNowVerInfo(CPackage.Instance().m_NowVerInfo, "nowverinfo.info");
    }

    /// <summary>
    /// Writes m_version as JSON to VersionData/Version.txt under the resource path; ReadVersionData
    /// reverses this and publishes both strings to GameDefines.
    /// </summary>
    public void WriteVersionData()
    {
        string filepath = ResourceManager.Instance().getResourcePath(string.Empty, "VersionData/Version.txt");
        string versionstring = SimpleJson.SimpleJson.SerializeObject(m_version);
        File.WriteAllText(filepath, versionstring);
    }

    public void ReadVersionData()
    {
        string filepath = ResourceManager.Instance().getResourcePath(string.Empty, "VersionData/Version.txt");
        string versionstring = File.ReadAllText(filepath);
        m_version = SimpleJson.SimpleJson.DeserializeObject<VersioData>(versionstring);
        GameDefines.ResVersion = m_version.resversion;
        GameDefines.AppVersion = m_version.appversion;
    }

    /// <summary>
    /// Entry point of the update chain; it sets CheckVersion before the first download starts.
    /// </summary>
    public void StartUpdateRes()
    {
        m_curUpdateStep = UpdateStep.CheckVersion;
        StartCoroutine(StartDwonLoadServerURL());
    }

    /// <summary>
    /// Fetches cfg_login.json from the update URL with the same three-try rule and saves it under
    /// Assets/ in the persistent path before the version download starts. A failure here ends the
    /// run and skips the version step.
    /// </summary>
    IEnumerator StartDwonLoadServerURL()
    {
        WWW wwwUpdate = null;
        int nTryLoadUpdateInfo = 3;
        bool bLoadUpdateInfo = false;
        string fileName = "cfg_login.json";
        while (nTryLoadUpdateInfo > 0)
        {
            try
            {
                string updateURL = ResourceManager.Instance().GetUpdateUrl() + fileName;
                wwwUpdate = new WWW(updateURL);
            }
            catch (Exception e)
            {
                Utility.Log(e.ToString());
            }
            yield return wwwUpdate;

            if (wwwUpdate == null || string.IsNullOrEmpty(wwwUpdate.error) == false)
            {
                nTryLoadUpdateInfo--;
                continue;
            }
            else
            {
                bLoadUpdateInfo = true;
                break;
            }
        }
        if (wwwUpdate == null || bLoadUpdateInfo == false)
        {
            Utility.LogError("Update Resource Fail" + wwwUpdate.error);
            UpdateFinished(UpdateResult.Error);
            yield break;
        }
        else
        {
            string netVerFileName = ResourceManager.Instance().getPersistentPath("Assets/" + fileName);
            File.WriteAllBytes(netVerFileName, wwwUpdate.bytes);
        }
        StartCoroutine(StartDwonLoadNetInfo());
    }
}
