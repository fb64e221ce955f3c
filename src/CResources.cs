/*
 * Caches Unity asset bundles, pooled prefab instances, Resources prefabs and combined models
 * behind one singleton component. HasAssetBundle turns a pack and file name into a lowercase
 * dictionary key and an on-disk path. GetAssetBundle then loads the bundle after its manifest
 * dependencies, and CABInfo counts how many users each bundle has. GetPrefab and ReleasePrefab
 * pool instances per name through CPrefabCache; when a pool empties, its source bundle or base
 * prefab is released too. ClearRelease sweeps empty pools, and the load paths also call it before
 * retrying a failed load. Awake must run first, and InitABDep or InitABManifestDep must set the
 * manifest before GetAssetBundle can resolve dependencies.
 */
using UnityEngine;

#region using System
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
#endregion

#region using Ionic
using Ionic.Zip;
#endregion

#region using DG
using DG.Tweening;
#endregion

public class CResources : MonoBehaviour
{
    /// <summary>
    /// A loaded bundle paired with a reference count; the bundle is unloaded when the count drops
    /// to zero or is forced to zero.
    /// </summary>
    public class CABInfo
    {
        /// <summary>
        /// For dependency bundles this is the number of dependents loaded through CreateDepAB; for
        /// main bundles it starts at 0 and moves through IncAssetBundle and DecAssetBundle.
        /// </summary>
        public int m_DepCount;
        /// <summary>
        /// Null while an async load is pending, or if a synchronous load still failed after its
        /// retry.
        /// </summary>
        public AssetBundle m_AB;
    }

    #region DATA

    /// <summary>
    /// Set in Awake, so it is null for any caller that runs before this component wakes.
    /// </summary>
    public static CResources s_Instance = null;
    /// <summary>
    /// Created in Awake and released in OnDestroy, so its lifetime follows this component.
    /// </summary>
    public static CNavWorld g_NavWorld;

    /// <summary>
    /// Main bundle keys are lowercase, such as "assets/resources/role/hero"; dependency keys are
    /// "Assets/" plus the manifest's dependency name.
    /// </summary>
    private Dictionary<string, CABInfo> m_AssetDict;
    /// <summary>
    /// Counts entries added to and removed from m_AssetDict; ClearRelease only logs it.
    /// </summary>
    private int m_AssetCacheCount;

    /// <summary>
    /// Maps a main bundle key to its manifest dependencies, only for bundles with at least one
    /// dependency. Entries are never removed, so a reload reuses the list.
    /// </summary>
    private Dictionary<string, List<string>> m_ABDepFiles;

    private Dictionary<string, GameObject> m_CombineModels;

    private Dictionary<string, GameObject> m_BasePrefabDict;

    /// <summary>
    /// One pool per prefab name; the same name also serves as the bundle key or Resources path when
    /// the pool releases its source.
    /// </summary>
    private Dictionary<string, CPrefabCache> m_PrefabCache;
    /// <summary>
    /// Parent for released instances and combined models, so they stay out of the active scene
    /// hierarchy.
    /// </summary>
    private GameObject m_FreeObjRoot;
    private GameObject m_Root;

    /// <summary>
    /// Progress of the most recent GetAssetBundle: total bundles (dependencies + 1) versus bundles
    /// processed so far. Both are reset on every call.
    /// </summary>
    private int m_LoadCount;
    private int m_LoadNowCount;

    private AssetBundleManifest m_ManiFest;
    #endregion

    public static CResources Instance()
    {
        return s_Instance;
    }

    #region Methord Get/Set

    public GameObject GameRoot
    {
        get { return m_Root; }
    }
    #endregion

    #region Initialize
    // Use this for initialization
    void Awake()
    {
        print("new CNavWorld()!");
        g_NavWorld = new CNavWorld();
        print("new CNavWorld success!!");
        s_Instance = this;

        // The dictionaries are created here, so every other method depends on Awake having run.
        m_AssetDict = new Dictionary<string, CABInfo>();
        m_ABDepFiles = new Dictionary<string, List<string>>();

        m_CombineModels = new Dictionary<string, GameObject>();

        m_BasePrefabDict = new Dictionary<string, GameObject>();
        m_PrefabCache = new Dictionary<string, CPrefabCache>();

        if (m_FreeObjRoot == null)
        {
            m_FreeObjRoot = new GameObject("FreeObjRoot");
            m_FreeObjRoot.transform.parent = gameObject.transform;
        }

        if (m_Root == null)
        {
            m_Root = gameObject;
        }

        // Passes this object to CGObjManager as the root for its async objects.
        CGObjManager<CObjectBase>.InitAsyncObject(gameObject);
    }

    /// <summary>
    /// Loads a manifest from a separate bundle; it overwrites whatever InitABDep stored, so the
    /// later call of the two wins.
    /// </summary>
    public void InitABManifestDep()
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/Assets/shadre");
        string filepath = CConstString.s_SB.ToString();
        AssetBundle depab = AssetBundle.LoadFromFile(filepath);
        // The manifest bundle is not entered into m_AssetDict, so none of the unload paths here
        // reach it.
        m_ManiFest = depab.LoadAsset("shadre.manifest") as AssetBundleManifest;
    }

    /// <summary>
    /// Reads the build manifest that GetAssetBundle and LoadDepABAsync query for dependencies. If
    /// the file does not load, m_ManiFest keeps its previous value.
    /// </summary>
    public void InitABDep()
    {
        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/Assets/Assets");
        string filepath = CConstString.s_SB.ToString();
        AssetBundle depab = AssetBundle.LoadFromFile(filepath);
        if (depab != null)
        {
            m_ManiFest = depab.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
        }
        System.GC.Collect();
    }

    /// <summary>
    /// Tears down in dependency order: pooled instances first, then combined models, then base
    /// prefabs, and last the bundles whose assets they used.
    /// </summary>
    void OnDestroy()
    {
        foreach (KeyValuePair<string, CPrefabCache> cp in m_PrefabCache)
        {
            cp.Value.DestroyAll();
        }
        m_PrefabCache.Clear();

        foreach (KeyValuePair<string, GameObject> item in m_CombineModels)
        {
            UnityEngine.Object.Destroy(item.Value);
        }
        m_CombineModels.Clear();
        ClearBasePrefabs();

        foreach (KeyValuePair<string, CABInfo> item in m_AssetDict)
        {
            if (item.Value != null && item.Value.m_AB != null)
            {
                // Unload(true) also destroys assets already loaded from the bundle, unlike the
                // Unload(false) used by DelAssetBundle during normal play.
                item.Value.m_AB.Unload(true);
            }
        }
        m_AssetDict.Clear();

        Resources.UnloadUnusedAssets();
        g_NavWorld.Release();
        g_NavWorld = null;
        System.GC.Collect();
        Utility.Log("CResources Release Over!!");
    }
    #endregion

    #region 资源管理
    #region private

    /// <summary>
    /// Dependency keys carry an "Assets/" prefix, which DelDepAB adds in the same way. Each call
    /// adds one reference, so every load of a dependent bundle must be balanced by one DelDepAB.
    /// </summary>
    void CreateDepAB(string filename)
    {
        filename = "Assets/" + filename;
        CABInfo ab;
        if (m_AssetDict.TryGetValue(filename, out ab))
        {
            ab.m_DepCount++;
        }
        else
        {
            CConstString.ResetSB();
            CPackage.AddFileRoot();
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(filename);
            string finalpath = CConstString.s_SB.ToString();
            if (!File.Exists(finalpath))
            {
                Utility.Log("CResources.CreateDepAB Error:can't find file:" + finalpath);
            }
            else
            {
                try
                {
                    ab = new CABInfo();
                    ab.m_AB = AssetBundle.LoadFromFile(finalpath);
                    if (ab.m_AB == null)
                    {
                        // A failed load first frees the empty pools and their bundles, then tries
                        // once more; if it still fails, nothing is registered, so no count is
                        // taken.
                        ClearRelease();
                        ab.m_AB = AssetBundle.LoadFromFile(finalpath);
                        if (ab.m_AB == null)
                        {
                            return;
                        }
                    }
                    ab.m_DepCount = 1;
                    m_AssetDict.Add(filename, ab);
                    m_AssetCacheCount++;
                }
                catch (Exception ex)
                {
                    Utility.Log("CResources.CreateDepAB Error:file error??:" + finalpath);
                    Debug.Log(ex);
                }
            }
        }
    }

    /// <summary>
    /// Takes the dependency name as the manifest gives it and adds the "Assets/" prefix that
    /// CreateDepAB added to its key.
    /// </summary>
    void DelDepAB(string filename)
    {
        filename = "Assets/" + filename;
        CABInfo ab;
        if (m_AssetDict.TryGetValue(filename, out ab))
        {
            ab.m_DepCount--;
            if (ab.m_DepCount == 0)
            {
                DelAssetBundle(filename);
            }
        }
    }
    /// <summary>
    /// Registers the entry with a null bundle before loading, so another request for the same
    /// dependency in the meantime increments the count instead of loading it twice.
    /// </summary>
    IEnumerator CreateDepABAsync(string filename)
    {
        filename = "Assets/" + filename;
        CABInfo ab;
        if (m_AssetDict.TryGetValue(filename, out ab))
        {
            ab.m_DepCount++;
        }
        else
        {
            CConstString.ResetSB();
            CPackage.AddFileRoot();
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(filename);
            string finalpath = CConstString.s_SB.ToString();
            if (!File.Exists(finalpath))
            {
                Utility.Log("CResources.CreateDepABAsync Error:can't find file:" + finalpath);
            }
            else
            {
                ab = new CABInfo();
                ab.m_AB = null;
                ab.m_DepCount = 1;
                m_AssetDict.Add(filename, ab);
                m_AssetCacheCount++;
                // The bundle stays null at least until the end of this frame and then until the
                // async request finishes.
                yield return new WaitForEndOfFrame();
                AssetBundleCreateRequest req = AssetBundle.LoadFromFileAsync(finalpath);
                yield return req;
                ab.m_AB = req.assetBundle;
            }
        }
        yield return true;
    }

    /// <summary>
    /// Builds the key from rootname + packname + "/" + filename and the path as file root + "/" +
    /// key + ".assetbundle". Only the key is lowercased. Example: "Role", "Hero" with the default
    /// root gives key "assets/resources/role/hero" and path
    /// ".../Assets/Resources/Role/Hero.assetbundle". Returns true with ab set when cached, true
    /// with ab null when only the file exists, and false otherwise.
    /// </summary>
    bool HasAssetBundle(string packname, string filename, string rootname, out CABInfo ab, out string filekey, out string filepath)
    {
        CConstString.ResetSB();
        CConstString.s_SB.Append(rootname);
        CConstString.s_SB.Append(packname);
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filename);
        filekey = CConstString.s_SB.ToString();

        CConstString.ResetSB();
        CPackage.AddFileRoot();
        CConstString.s_SB.Append("/");
        CConstString.s_SB.Append(filekey);
        CConstString.s_SB.Append(".assetbundle");
        filepath = CConstString.s_SB.ToString();
        filekey = filekey.ToLower();
        if (m_AssetDict.TryGetValue(filekey, out ab))
        {
            return true;
        }

        if (!File.Exists(filepath))
        {
            return false;
        }
        

        return true;
    }
    #endregion

    /// <summary>
    /// Returns the cached bundle without loading dependencies or changing its count. Otherwise it
    /// loads each manifest dependency (one reference each) and then the bundle itself. Callers take
    /// ownership through IncAssetBundle and DecAssetBundle.
    /// </summary>
    public CABInfo GetAssetBundle(string packname, string filename, string rootname = "Assets/Resources/")
    {
        CABInfo ab = null;
        m_LoadCount = 0;
        m_LoadNowCount = 0;
        string filekey;
        string filepath;
        if (!HasAssetBundle(packname, filename, rootname, out ab, out filekey, out filepath))
        {
            return null;
        }
        if (ab != null)
        {
            return ab;
        }

        try
        {
            filekey = filekey.ToLower();
            // Drops the first path segment to get the manifest's bundle name, for example
            // "assets/resources/role/hero" becomes "resources/role/hero.assetbundle".
            string budlename = filekey.Remove(0, filekey.IndexOf("/") + 1);
            budlename += ".assetbundle";
            budlename = budlename.ToLower();
            // If no manifest has been loaded, this throws; the catch below logs it and the method
            // returns null.
            string[] deps = m_ManiFest.GetAllDependencies(budlename);
            if (!m_ABDepFiles.ContainsKey(filekey) && deps.Length > 0)
            {
                List<string> listdeps = new List<string>(deps);
                m_ABDepFiles.Add(filekey, listdeps);
            }
            List<string> depfiles;
            if (m_ABDepFiles.TryGetValue(filekey, out depfiles))
            {
                m_LoadCount = depfiles.Count + 1;
                for (int idx = 0; idx < depfiles.Count; ++idx)
                {
                    CreateDepAB(depfiles[idx]);
                    m_LoadNowCount++;
                }
            }

            ab = new CABInfo();
            ab.m_AB = AssetBundle.LoadFromFile(filepath);
            if (ab.m_AB == null)
            {
                // Same free-and-retry step as CreateDepAB. A second failure is still stored with a
                // null m_AB, and GetPackGameObject reports that case.
                ClearRelease();
                ab.m_AB = AssetBundle.LoadFromFile(filepath);
            }

            m_LoadNowCount++;
            // The main bundle starts unowned; a later DecAssetBundle or DecZeroAssetBundle unloads
            // it along with its dependencies.
            ab.m_DepCount = 0;
            m_AssetDict.Add(filekey, ab);
            m_AssetCacheCount++;
            return ab;
        }
        catch (Exception ex)
        {
            Utility.Log("CResources.GetAssetBundle Error:file error??:" + filepath);
            Utility.Log(ex);
        }
        return null;
    }
    /// <summary>
    /// Unload(false) keeps objects already instantiated from the bundle alive. Unknown keys are
    /// ignored, so a repeated call does nothing.
    /// </summary>
    public void DelAssetBundle(string key)
    {
        if (m_AssetDict.ContainsKey(key))
        {
            if (m_AssetDict[key].m_AB != null)
            {
                m_AssetDict[key].m_AB.Unload(false);
            }
            m_AssetDict.Remove(key);
            m_AssetCacheCount--;
        }
    }

    public bool FindAssetBundle(string packname, string filename, out CABInfo ab,out string filekey,out string filepath, string rootname = "Assets/Resources/")
    {
        return HasAssetBundle(packname, filename, rootname, out ab,out filekey,out filepath);
    }

    /// <summary>
    /// Each CreateDepABAsync is drained with MoveNext inside this call, so its yields do not wait
    /// across frames. Every dependency is registered before this coroutine first yields.
    /// </summary>
    IEnumerator LoadDepABAsync(string filekey)
    {
        filekey = filekey.ToLower();
        string budlename = filekey.Remove(0, filekey.IndexOf("/") + 1);
        budlename += ".assetbundle";
        budlename = budlename.ToLower();
        string[] deps = m_ManiFest.GetAllDependencies(budlename);
        if (!m_ABDepFiles.ContainsKey(filekey) && deps.Length > 0)
        {
            List<string> listdeps = new List<string>(deps);
            m_ABDepFiles.Add(filekey, listdeps);
        }
        List<string> depfiles;
        if (m_ABDepFiles.TryGetValue(filekey, out depfiles))
        {
            for (int idx = 0; idx < depfiles.Count; ++idx)
            {
                IEnumerator enumer = CreateDepABAsync(depfiles[idx]);
                while (enumer.MoveNext()) ;
            }
        }
        yield return true;
    }

    /// <summary>
    /// Unity runs the started coroutine up to its first yield right away, so the dependency entries
    /// exist before the main entry is added. The key must not already be in m_AssetDict, or Add
    /// throws; GetPackGObjAsync checks this through FindAssetBundle first. The CABInfo is the last
    /// value yielded.
    /// </summary>
    public IEnumerator GetAssetBundleAsync(string filekey, string filepath, string rootname = "Assets/Resources/")
    {
        StartCoroutine(LoadDepABAsync(filekey));
        CABInfo ab = new CABInfo();
        ab.m_AB = null;
        m_LoadNowCount++;
        ab.m_DepCount = 0;
        m_AssetDict.Add(filekey, ab);
        m_AssetCacheCount++;
        yield return new WaitForEndOfFrame();
        AssetBundleCreateRequest req = AssetBundle.LoadFromFileAsync(filepath);
        yield return req;
        ab.m_AB = req.assetBundle;
        yield return ab;
    }

    /// <summary>
    /// Loads the bundle synchronously and returns its first asset as a GameObject, so each bundle
    /// is expected to hold the prefab as its first asset.
    /// </summary>
    public GameObject GetPackGameObject(string packname, string filename)
    {
        CABInfo ab = GetAssetBundle(packname, filename);
        if (ab != null)
        {
            if (ab.m_AB == null)
            {
                Utility.Log("GetPackGameObject ab.m_AB is null!!" + packname + "/" + filename);
                Utility.Log("Assets Count:" + m_AssetDict.Count);
                foreach (KeyValuePair<string, CABInfo> item in m_AssetDict)
                {
                    Utility.Log(item.Key);
                }
                return null;
            }
            UnityEngine.Object[] objs = ab.m_AB.LoadAllAssets();
            return objs[0] as GameObject;
        }
        return null;
    }

    /// <summary>
    /// Yields the prefab as its last value. A cached bundle whose async load is still pending
    /// yields nothing. An unknown file yields null.
    /// </summary>
    public IEnumerator GetPackGObjAsync(string packname, string filename)
    {
        GameObject go = null;
        CABInfo ab;
        string filekey;
        string filepath;
        if (FindAssetBundle(packname, filename, out ab, out filekey, out filepath))
        {
            if (ab != null)
            {
                if (ab.m_AB != null)
                {
                    UnityEngine.Object[] obj = ab.m_AB.LoadAllAssets();
                    yield return obj[0] as GameObject;
                }
            }
            else
            {
                // Drains the load in the same call and reads the enumerator's Current afterwards,
                // which the code takes to be the CABInfo yielded last.
                IEnumerator enuma = GetAssetBundleAsync(filekey, filepath);
                while (enuma.MoveNext()) ;
                ab = enuma.Current as CABInfo;
                UnityEngine.Object[] obj = ab.m_AB.LoadAllAssets();
                yield return obj[0] as GameObject;
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Adds one owner to a main bundle; missing keys are ignored.
    /// </summary>
    public void IncAssetBundle(string filekey)
    {
        CABInfo ab;
        if (m_AssetDict.TryGetValue(filekey, out ab))
        {
            ab.m_DepCount++;
        }
    }
    /// <summary>
    /// Releases one owner. Example: after GetAssetBundle the count is 0; two IncAssetBundle calls
    /// give 2, and the second DecAssetBundle brings it to 0, which drops one reference on each
    /// dependency and unloads the bundle.
    /// </summary>
    public void DecAssetBundle(string filekey)
    {

        CABInfo ab;
        if (m_AssetDict.TryGetValue(filekey, out ab))
        {
            ab.m_DepCount--;
            if (ab.m_DepCount <= 0)
            {
                List<string> depfiles;
                if (m_ABDepFiles.TryGetValue(filekey, out depfiles))
                {
                    for (int idx = 0; idx < depfiles.Count; ++idx)
                    {
                        DelDepAB(depfiles[idx]);
                    }
                }
                DelAssetBundle(filekey);
            }
        }
    }

    /// <summary>
    /// Releases the bundle and one reference on each dependency whatever its count, which is how an
    /// emptied prefab pool gives up its source.
    /// </summary>
    public void DecZeroAssetBundle(string filekey)
    {

        CABInfo ab;
        if (m_AssetDict.TryGetValue(filekey, out ab))
        {
            ab.m_DepCount = 0;
            if (ab.m_DepCount <= 0)
            {
                List<string> depfiles;
                if (m_ABDepFiles.TryGetValue(filekey, out depfiles))
                {
                    for (int idx = 0; idx < depfiles.Count; ++idx)
                    {
                        DelDepAB(depfiles[idx]);
                    }
                }
                DelAssetBundle(filekey);
            }
        }
    }
    #endregion

    #region prefab cache
    /// <summary>
    /// Reuses a released instance from the name's pool or instantiates a new one at the base
    /// prefab's own position and rotation. On a name's first use, the pool's cache flag comes from
    /// the instance's CObjectBase; without that component it is false.
    /// </summary>
    public GameObject GetPrefab(string name, GameObject baseprefab, PrefabStyle style)
    {
        CPrefabCache pc;
        GameObject go = null;
        if (m_PrefabCache.TryGetValue(name, out pc))
        {
            go = pc.GetReleaseObj();
            if (go == null)
            {
                go = Instantiate(baseprefab, baseprefab.transform.position, baseprefab.transform.rotation) as GameObject;
                pc.AddNewObj(go);
            }
        }
        else
        {
            go = Instantiate(baseprefab, baseprefab.transform.position, baseprefab.transform.rotation) as GameObject;
            CObjectBase script = go.GetComponent<CObjectBase>();
            bool canCache = false;

            if (script == null)
            {
                Utility.Log("CResources.GetPrefab Error:baseprefab is not LuaObj!!!" + name);
            }
            else
            {
                canCache = script.m_CanCache;
            }

            pc = new CPrefabCache(style, canCache, name);
            m_PrefabCache.Add(name, pc);
            pc.AddNewObj(go);
        }
        return go;
    }

    /// <summary>
    /// Parks the instance (unless changeParent is false) and returns it to its pool. When the
    /// pool's count reaches zero, its source is released, but the pool itself stays until
    /// ClearRelease removes it.
    /// </summary>
    public void ReleasePrefab(string filename, CObjectBase scriptobj, bool changeParent = true)
    {
        GameObject prefabobj = scriptobj.m_MyObj;
        CPrefabCache pc;
        if (m_PrefabCache.TryGetValue(filename, out pc))
        {
            if (changeParent)
            {
                scriptobj.m_MyTran.SetParent(m_FreeObjRoot.transform);
            }
            scriptobj.PushCache();
            pc.ReleaseObj(prefabobj);
            if (pc.m_NowCount <= 0)
            {
                if (pc.m_PrefabStyle == PrefabStyle.AssetBundle)
                {
                    // The prefab name is used as the bundle key here, so it must match the key
                    // GetAssetBundle stored.
                    DecZeroAssetBundle(filename);
                }
                else if (pc.m_PrefabStyle == PrefabStyle.Resource)
                {
                    DelBasePrefab(filename);
                }
            }
        }
        else
        {
            Utility.Log("CResources.ReleasePrefab Error:can't find prefab cache!!" + filename);
            Destroy(prefabobj);
        }
    }
    #endregion

    #region base prefab cache
    /// <summary>
    /// A failed load is stored as null too, so later calls return the cached null without loading
    /// again.
    /// </summary>
    public GameObject GetBasePrefab(string name)
    {
        GameObject prefabobj = null;
        if (m_BasePrefabDict.TryGetValue(name, out prefabobj))
        {
            return prefabobj;
        }
        prefabobj = Resources.Load(name, typeof(GameObject)) as GameObject;
        SetBasePrefab(name, prefabobj);

        return prefabobj;
    }
    //PrefabStyle.Resource methord
    public void SetBasePrefab(string name, GameObject prefabobj)
    {
        if (!m_BasePrefabDict.ContainsKey(name))
        {
            m_BasePrefabDict.Add(name, prefabobj);
        }
    }

    /// <summary>
    /// Removes only this reference; the asset's memory is reclaimed when
    /// Resources.UnloadUnusedAssets next runs.
    /// </summary>
    public void DelBasePrefab(string name)
    {
        GameObject prefabobj = null;
        if (m_BasePrefabDict.TryGetValue(name, out prefabobj))
        {
            m_BasePrefabDict.Remove(name);
        }
    }

    public void ClearBasePrefabs()
    {
        m_BasePrefabDict.Clear();
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region 2D

    /// <summary>
    /// A lookup only, with no load; it returns null until GetBasePrefab or GetBasePrefabAsync has
    /// registered the name.
    /// </summary>
    public GameObject FindBasePrefab(string filename)
    {
        GameObject prefabobj = null;
        m_BasePrefabDict.TryGetValue(filename, out prefabobj);
        return prefabobj;
    }

    /// <summary>
    /// Runs as a coroutine: waits for the end of the frame, loads from Resources in the background,
    /// registers the result, and yields it as the last value.
    /// </summary>
    public IEnumerator GetBasePrefabAsync(string filename)
    {
        GameObject obj = null;
        yield return new WaitForEndOfFrame();
        ResourceRequest req = Resources.LoadAsync(filename, typeof(GameObject));
        yield return req;
        obj = req.asset as GameObject;
        SetBasePrefab(filename, obj);
        yield return obj;
    }
    #endregion

    #region combine
    /// <summary>
    /// Keeps one shared instance per filename; later calls return that same object rather than a
    /// copy. A new model is combined by CombineMesher when one is present, otherwise only its
    /// "(Clone)" suffix is removed. It is then parked inactive under FreeObjRoot.
    /// </summary>
    public GameObject GetCombineModel(string filename, GameObject prefab)
    {
        GameObject go;
        if (m_CombineModels.TryGetValue(filename, out go))
        {
            return go;
        }
        go = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
        CombineMesher combscript = go.GetComponent<CombineMesher>();
        if (combscript != null)
            combscript.Combine(go.transform);
        else
        {
            string combname = go.name;
            combname = combname.Replace("(Clone)", string.Empty);
            go.name = combname;
        }
        go.transform.parent = m_FreeObjRoot.transform;
        m_CombineModels.Add(filename, go);
        go.SetActive(false);
        return go;
    }

    public bool HasCombineModel(string filename)
    {
        return m_CombineModels.ContainsKey(filename);
    }
    #endregion

    /// <summary>
    /// Runs a full sweep followed by a managed garbage collection.
    /// </summary>
    public void CollectRelease()
    {
        ClearRelease();
        System.GC.Collect();
    }

    /// <summary>
    /// For each pool, DestroyDes runs first; pools that then hold no live objects release their
    /// source, destroy their objects and are removed. assetcnt counts the sources released and is
    /// only logged.
    /// </summary>
    public void ClearRelease()
    {
        int assetcnt = 0;
        List<string> delcache = new List<string>();
        foreach (KeyValuePair<string, CPrefabCache> cp in m_PrefabCache)
        {
            cp.Value.DestroyDes();
            if (cp.Value.m_NowCount <= 0)
            {
                if (cp.Value.m_PrefabStyle == PrefabStyle.AssetBundle)
                {
                    DecZeroAssetBundle(cp.Value.m_Filename);
                    assetcnt++;
                }
                else if (cp.Value.m_PrefabStyle == PrefabStyle.Resource)
                {
                    DelBasePrefab(cp.Value.m_Filename);
                    assetcnt++;
                }
                // Keys are collected and removed after the loop, because removing from
                // m_PrefabCache while iterating it would throw.
                delcache.Add(cp.Key);
                cp.Value.DestroyAll();
            }
        }
        for (int idx = 0; idx < delcache.Count; ++idx)
        {
            m_PrefabCache.Remove(delcache[idx]);
        }

        // Reclaims the assets that DelBasePrefab and the Unload(false) calls left unreferenced.
        Resources.UnloadUnusedAssets();
        delcache.Clear();
        Utility.Log(string.Format("Del Base Count:{0} Now Assets Count:{1}", assetcnt, m_AssetCacheCount));
    }
}
