/*
 * Resolves a prefab from a path and an optional package through a chain of CResources lookups. It
 * then creates an instance through CGObjManager under a parent and initialises the instance's
 * component, with every step run as a coroutine. FindPrefabAsync does the lookup and yields a
 * PrefabInfo as its last value. Each CreateXAsync steps through that lookup, reads the PrefabInfo,
 * creates the object and yields either the component or null as its own last value. The three
 * creators differ only in the component type they create and fetch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CAsyncLoad : MonoBehaviour
{
    /// <summary>
    /// Set by Awake to the most recently awoken instance; it stays null until one has awoken.
    /// </summary>
    public static CAsyncLoad s_AsyncLoad = null;

    /// <summary>
    /// Lookup result: filename is the key the object is created under, and style records whether
    /// the prefab came from a pack (Asset) or from base resources (Resource).
    /// </summary>
    public class PrefabInfo
    {
        public GameObject prefab = null;
        public string filename = string.Empty;
        public PrefabStyle style = PrefabStyle.Resource;
    }

    private void Awake()
    {
        s_AsyncLoad = this;
    }

    /// <summary>
    /// With a package, the lookups run in this order: pack "package" entry "path", base prefab
    /// "package/path", pack "BasePrefab" entry "package", then base prefab "BasePrefab/package".
    /// The first non-null prefab wins. For path "tree" and package "forest" the filenames are
    /// "forest/tree" and then "BasePrefab/forest", so the last two lookups ignore path. Without a
    /// package only "Base/tree" is tried, first synchronously and then asynchronously.
    /// </summary>
    IEnumerator FindPrefabAsync(string path, string package)
    {
        PrefabInfo pinfo = new PrefabInfo();

        CConstString.ResetSB();
        //Base对象
        if (package == string.Empty || package == null)
        {
            //同步载入Base
            CConstString.s_SB.Append("Base/");
            CConstString.s_SB.Append(path);
            pinfo.filename = CConstString.s_SB.ToString();
            pinfo.style = PrefabStyle.Resource;
            pinfo.prefab = CResources.Instance().FindBasePrefab(pinfo.filename);
            if (pinfo.prefab == null)
            {
                // The synchronous lookup found nothing, so this falls back to the asynchronous
                // load. The inner enumerator is stepped once per frame by yielding 1, and its own
                // yielded values are not passed on. Afterwards Current holds the last value it
                // yielded.
                IEnumerator ret = CResources.Instance().GetBasePrefabAsync(pinfo.filename);
                while (ret.MoveNext()) yield return 1;
                pinfo.prefab = ret.Current as GameObject;
            }
            yield return pinfo;
        }
        else
        {
            CConstString.s_SB.Append(package);
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(path);
            pinfo.filename = CConstString.s_SB.ToString();
            //先找包里
            IEnumerator ret = CResources.Instance().GetPackGObjAsync(package, path);
            while (ret.MoveNext()) yield return 1;
            pinfo.prefab = ret.Current as GameObject;
            if (pinfo.prefab != null)
            {
                pinfo.style = PrefabStyle.Asset;
                yield return pinfo;
            }
            else
            {
                //再找basepack资源，一般是改过的资源
                ret = CResources.Instance().GetBasePrefabAsync(pinfo.filename);
                while (ret.MoveNext()) yield return 1;
                pinfo.prefab = ret.Current as GameObject;
                if (pinfo.prefab != null)
                {
                    pinfo.style = PrefabStyle.Resource;
                    yield return pinfo;
                }
                else
                {
                    //打出去的BasePf
                    CConstString.ResetSB();
                    CConstString.s_SB.Append("BasePrefab");
                    CConstString.s_SB.Append("/");
                    CConstString.s_SB.Append(package);
                    pinfo.filename = CConstString.s_SB.ToString();
                    //先找包里
                    ret = CResources.Instance().GetPackGObjAsync("BasePrefab", package);
                    while (ret.MoveNext()) yield return 1;
                    pinfo.prefab = ret.Current as GameObject;
                    if (pinfo.prefab != null)
                    {
                        pinfo.style = PrefabStyle.Asset;
                        yield return pinfo;
                    }
                    else
                    {
                        // Last fallback: the PrefabInfo is yielded even when prefab is still null,
                        // so callers must check it.
                        ret = CResources.Instance().GetBasePrefabAsync(pinfo.filename);
                        while (ret.MoveNext()) yield return 1;
                        pinfo.prefab = ret.Current as GameObject;
                        pinfo.style = PrefabStyle.Resource;
                        yield return pinfo;
                    }
                }
            }

        }
    }
    /*
     * 
     * 异步加载对象创建函数
     */
    //异步加载场景对象
    public IEnumerator CreateMapThingAsync(GameObject parent, string path, string package)
    {
        // FindPrefabAsync is stepped inside this coroutine, and its last yielded value is the
        // PrefabInfo.
        CMapThingBase myuobj = null;
        IEnumerator ret = FindPrefabAsync(path, package);
        while (ret.MoveNext()) yield return 1;
        PrefabInfo pinfo = ret.Current as PrefabInfo;
        if (pinfo == null || pinfo.prefab == null)
        {
            // Yielding null as the final value tells a caller stepping this enumerator that
            // nothing was created.
            yield return null;
            yield break;
        }

        // parent must be non-null, because its transform is read right after creation.
        GameObject newobj = CGObjManager<CMapThingBase>.NewObjectForFile(pinfo.filename, pinfo.prefab, pinfo.style);
        newobj.transform.SetParent(parent.transform);
        myuobj = newobj.GetComponent<CMapThingBase>();

        // A prefab without a CMapThingBase component ends the enumerator with null, after a log
        // line naming the file.
        if (myuobj == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + pinfo.filename);
            yield return null;
            yield break;
        }
        else
        {
            // The filename is stored before InitAll and Reload are called, and the component then
            // becomes the enumerator's last yielded value.
            myuobj.m_PrefabFilename = pinfo.filename;
            myuobj.InitAll();
            myuobj.Reload();
            yield return myuobj;
        }
    }

    /// <summary>
    /// Same flow as CreateMapThingAsync, creating and fetching a CTerrainBase instead.
    /// </summary>
    public IEnumerator CreateTerrainAsync(GameObject parent, string path, string package)
    {
        CTerrainBase myuobj = null;
        IEnumerator ret = FindPrefabAsync(path, package);
        while (ret.MoveNext()) yield return 1;
        PrefabInfo pinfo = ret.Current as PrefabInfo;
        if (pinfo == null || pinfo.prefab == null)
        {
            yield return null;
            yield break;
        }

        GameObject newobj = CGObjManager<CTerrainBase>.NewObjectForFile(pinfo.filename, pinfo.prefab, pinfo.style);
        newobj.transform.SetParent(parent.transform);
        myuobj = newobj.GetComponent<CTerrainBase>();

        if (myuobj == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + pinfo.filename);
            yield return null;
            yield break;
        }
        else
        {
            myuobj.m_PrefabFilename = pinfo.filename;
            myuobj.InitAll();
            myuobj.Reload();
            yield return myuobj;
        }
    }

    /*
     * 用于载入角色对象
     */
    public IEnumerator CreateObjBaseAsync(GameObject parent, string path, string package)
    {
        // Same flow as CreateMapThingAsync, creating and fetching a CObjectBase instead.
        CObjectBase myuobj = null;
        IEnumerator ret = FindPrefabAsync(path, package);
        while (ret.MoveNext()) yield return 1;
        PrefabInfo pinfo = ret.Current as PrefabInfo;
        if (pinfo == null || pinfo.prefab == null)
        {
            yield return null;
            yield break;
        }
        GameObject newobj = CGObjManager<CObjectBase>.NewObjectForFile(pinfo.filename, pinfo.prefab, pinfo.style);
        newobj.transform.SetParent(parent.transform);
        myuobj = newobj.GetComponent<CObjectBase>();

        if (myuobj == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + pinfo.filename);
            yield return null;
            yield break;
        }
        else
        {
            myuobj.m_PrefabFilename = pinfo.filename;
            myuobj.InitAll();
            myuobj.Reload();
            yield return myuobj;
        }
    }
}
