/*
 * Looks up a prefab by a path and an optional package, gets an instance of it through CResources,
 * and returns the typed CObjectBase component on that instance. Each Create variant first calls
 * FindPrefab or FindPrefabAsync. These build a filename in the shared CConstString.s_SB builder
 * and report whether the prefab came from a pack (Asset) or from Resources. NewObjectForFile then
 * gets an instance for that filename and copies the prefab's local transform onto it. The filename
 * is stored on the component, so Release can later hand the object back to CResources under the
 * same key.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CGObjManager<T> where T : CObjectBase
{
    /// <summary>
    /// Each closed type T has its own copy, because statics of a generic class are not shared
    /// across type arguments. It stays null until InitAsyncObject runs.
    /// </summary>
    public static GameObject s_AsyncObject = null;

    /// <summary>
    /// Creates the "AsyncLoad" holder only once for this T. Later calls do nothing, even when they
    /// pass a different parent.
    /// </summary>
    public static void InitAsyncObject(GameObject parent)
    {
        if (CGObjManager<T>.s_AsyncObject == null)
        {
            GameObject go = new GameObject("AsyncLoad");
            CAsyncLoad cAsyncLoad = go.GetComponent<CAsyncLoad>();
            if (cAsyncLoad == null)
            {
                cAsyncLoad = go.AddComponent<CAsyncLoad>();
            }
            go.transform.parent = parent.transform;
            CGObjManager<T>.s_AsyncObject = go;
        }
    }

    /// <summary>
    /// Search order with a package: the pack object (package, path), then the Resources prefab
    /// "package/path", then the pack object ("BasePrefab", package), then the Resources prefab
    /// "BasePrefab/package". With no package, only "Base/path" in Resources is tried. The filename
    /// returned matches the step that ended the search. For example, path "Hero" with package
    /// "Char" that misses the pack but is found in Resources gives filename "Char/Hero" and style
    /// Resource.
    /// </summary>
    private static GameObject FindPrefab(string path, string package, out string filename, out PrefabStyle style)
    {
        // s_SB is one shared static builder, so it must be cleared before each new name is built.
        CConstString.ResetSB();
        GameObject gameObject;
        // A null package and an empty package take the same branch.
        if (package == string.Empty || package == null)
        {
            CConstString.s_SB.Append("Base/");
            CConstString.s_SB.Append(path);
            filename = CConstString.s_SB.ToString();
            gameObject = CResources.Instance().GetBasePrefab(filename);
            style = PrefabStyle.Resource;
        }
        else
        {
            CConstString.s_SB.Append(package);
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(path);
            filename = CConstString.s_SB.ToString();
            // The pack lookup takes package and path separately, while filename holds the joined
            // name used as the key.
            gameObject = CResources.Instance().GetPackGameObject(package, path);
            if (gameObject == null)
            {
                gameObject = CResources.Instance().GetBasePrefab(filename);
                if (gameObject == null)
                {
                    // Third step: the package name itself is tried as a prefab under "BasePrefab".
                    CConstString.ResetSB();
                    CConstString.s_SB.Append("BasePrefab");
                    CConstString.s_SB.Append("/");
                    CConstString.s_SB.Append(package);
                    filename = CConstString.s_SB.ToString();
                    gameObject = CResources.Instance().GetPackGameObject("BasePrefab", package);
                    if (gameObject == null)
                    {
                        // This is the last step. gameObject may still be null here, in which case
                        // the caller gets null with filename "BasePrefab/package" and style
                        // Resource.
                        gameObject = CResources.Instance().GetBasePrefab(filename);
                        style = PrefabStyle.Resource;
                    }
                    else
                    {
                        // A pack hit gets the "Assets/Resources/" form of the name, for example
                        // "Assets/Resources/BasePrefab/Char".
                        CConstString.ResetSB();
                        CConstString.s_SB.Append("Assets/Resources/");
                        CConstString.s_SB.Append(filename);
                        filename = CConstString.s_SB.ToString();
                        style = PrefabStyle.Asset;
                    }
                }
                else
                {
                    style = PrefabStyle.Resource;
                }
            }
            else
            {
                // Example: package "Char" with path "Hero" found in the pack gives filename
                // "Assets/Resources/Char/Hero" and style Asset.
                CConstString.ResetSB();
                CConstString.s_SB.Append("Assets/Resources/");
                CConstString.s_SB.Append(filename);
                filename = CConstString.s_SB.ToString();
                style = PrefabStyle.Asset;
            }
        }
        return gameObject;
    }

    /// <summary>
    /// Follows the same search order as FindPrefab, but uses CResources' enumerator-returning
    /// loaders. With no package it first tries FindBasePrefab and only loads on a miss. Each
    /// enumerator is drained on the calling thread by an empty MoveNext loop, so the call blocks
    /// until the loader ends. Unlike FindPrefab, a pack hit keeps the plain "package/path" filename
    /// without the "Assets/Resources/" prefix.
    /// </summary>
    private static GameObject FindPrefabAsync(string path, string package, out string filename, out PrefabStyle style)
    {
        GameObject gameObject = null;
        // Assigned up front so the out parameter has a value on every path.
        style = PrefabStyle.Resource;
        CConstString.ResetSB();
        if (package == string.Empty || package == null)
        {
            CConstString.s_SB.Append("Base/");
            CConstString.s_SB.Append(path);
            filename = CConstString.s_SB.ToString();
            style = PrefabStyle.Resource;
            gameObject = CResources.Instance().FindBasePrefab(filename);
            if (gameObject == null)
            {
                System.Collections.IEnumerator basePrefabAsync = CResources.Instance().GetBasePrefabAsync(filename);
                // The last Current is cast with as, so a loader that ends on something other than
                // a GameObject gives null.
                while (basePrefabAsync.MoveNext())
                {
                }
                gameObject = (basePrefabAsync.Current as GameObject);
            }
        }
        else
        {
            CConstString.s_SB.Append(package);
            CConstString.s_SB.Append("/");
            CConstString.s_SB.Append(path);
            filename = CConstString.s_SB.ToString();
            System.Collections.IEnumerator packGObjAsync = CResources.Instance().GetPackGObjAsync(package, path);
            while (packGObjAsync.MoveNext())
            {
            }
            gameObject = (packGObjAsync.Current as GameObject);
            if (gameObject != null)
            {
                style = PrefabStyle.Asset;
            }
            else
            {
                packGObjAsync = CResources.Instance().GetBasePrefabAsync(filename);
                while (packGObjAsync.MoveNext())
                {
                }
                gameObject = (packGObjAsync.Current as GameObject);
                if (gameObject != null)
                {
                    style = PrefabStyle.Resource;
                }
                else
                {
                    CConstString.ResetSB();
                    CConstString.s_SB.Append("BasePrefab");
                    CConstString.s_SB.Append("/");
                    CConstString.s_SB.Append(package);
                    filename = CConstString.s_SB.ToString();
                    packGObjAsync = CResources.Instance().GetPackGObjAsync("BasePrefab", package);
                    while (packGObjAsync.MoveNext())
                    {
                    }
                    gameObject = (packGObjAsync.Current as GameObject);
                    if (gameObject != null)
                    {
                        style = PrefabStyle.Asset;
                    }
                    else
                    {
                        packGObjAsync = CResources.Instance().GetBasePrefabAsync(filename);
                        while (packGObjAsync.MoveNext())
                        {
                        }
                        gameObject = (packGObjAsync.Current as GameObject);
                        style = PrefabStyle.Resource;
                    }
                }
            }
        }
        return gameObject;
    }

    /// <summary>
    /// Asks CResources for an instance under filename, passing style along. It activates the
    /// instance and sets its local position, rotation and scale to the prefab's values, so the
    /// result does not depend on the state GetPrefab returned it in. When GetPrefab gives null, it
    /// logs the filename and returns null.
    /// </summary>
    public static GameObject NewObjectForFile(string filename, GameObject prefab, PrefabStyle style)
    {
        GameObject gameObject = CResources.Instance().GetPrefab(filename, prefab, style);
        if (gameObject != null)
        {
            gameObject.SetActive(true);
            gameObject.transform.localPosition = prefab.transform.localPosition;
            gameObject.transform.localRotation = prefab.transform.localRotation;
            gameObject.transform.localScale = prefab.transform.localScale;
        }
        else
        {
            Utility.LogError("faild create gameobj for unityengin!!!!Big Error!!!" + filename);
        }
        return gameObject;
    }

    /// <summary>
    /// Returns null when the prefab is not found, no instance is made, or the instance has no T
    /// component. Otherwise it stores the filename, then calls InitAll and then Reload. InitAll
    /// runs first so that m_MyObj and m_MyTran are set by the time Reload runs.
    /// </summary>
    public static T Create(GameObject parent, string path, string package)
    {
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefab(path, package, out filename, out style);
        if (prefab == null)
        {
            return null;
        }
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        if (instance == null)
        {
            return null;
        }
        // Uses the default of keeping the world position, unlike the dialog variants, which pass
        // false so the local values copied from the prefab stay relative to the parent.
        instance.transform.SetParent(parent.transform);
        T t = instance.GetComponent<T>();
        if (t == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + filename);
            return null;
        }
        // This is the key Release hands back to CResources.
        t.m_PrefabFilename = filename;
        t.InitAll();
        t.Reload();
        return t;
    }

    /// <summary>
    /// Same steps as Create, but it adds a new T with AddComponent instead of expecting the prefab
    /// to carry one.
    /// </summary>
    public static T CreatePlayer(GameObject parent, string path, string package)
    {
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefab(path, package, out filename, out style);
        if (prefab == null)
        {
            return null;
        }
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        if (instance == null)
        {
            return null;
        }
        instance.transform.SetParent(parent.transform);
        T t = instance.AddComponent<T>();
        if (t == null)
        {
            Utility.Log("CreatePlayer Create Component faild!!! " + filename);
            return null;
        }
        t.m_PrefabFilename = filename;
        t.InitAll();
        t.Reload();
        return t;
    }

    /// <summary>
    /// Parents with worldPositionStays false, so the local position, rotation and scale copied from
    /// the prefab are kept as they are under the parent.
    /// </summary>
    public static T CreateDialog(GameObject parent, string path, string package)
    {
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefab(path, package, out filename, out style);
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        instance.transform.SetParent(parent.transform, false);
        T t = instance.GetComponent<T>();
        if (t == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + filename);
            return null;
        }
        t.m_PrefabFilename = filename;
        t.InitAll();
        t.Reload();
        return t;
    }

    /// <summary>
    /// Same as CreateDialog, but it leaves InitAll and Reload uncalled. The caller must run them
    /// before relying on m_MyObj, m_MyTran or m_IsRelease.
    /// </summary>
    public static T CreateLuaDialog(GameObject parent, string path, string package)
    {
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefab(path, package, out filename, out style);
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        instance.transform.SetParent(parent.transform, false);
        T t = instance.GetComponent<T>();
        if (t == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + filename);
            return null;
        }
        t.m_PrefabFilename = filename;
        return t;
    }

    /// <summary>
    /// Same steps as CreateDialog. CModelBase.CreateDialogModel uses it with the "Char" package.
    /// </summary>
    public static T CreateDialogModel(GameObject parent, string path, string package)
    {
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefab(path, package, out filename, out style);
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        instance.transform.SetParent(parent.transform, false);
        T t = instance.GetComponent<T>();
        if (t == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + filename);
            return null;
        }
        t.m_PrefabFilename = filename;
        t.InitAll();
        t.Reload();
        return t;
    }

    /// <summary>
    /// Same as Create, but the prefab comes from FindPrefabAsync, which blocks until its loaders
    /// finish, so the T is ready when this returns.
    /// </summary>
    public static T CreateAsync(GameObject parent, string path, string package)
    {
        T t = null;
        string filename;
        PrefabStyle style;
        GameObject prefab = CGObjManager<T>.FindPrefabAsync(path, package, out filename, out style);
        if (prefab == null)
        {
            return null;
        }
        GameObject instance = CGObjManager<T>.NewObjectForFile(filename, prefab, style);
        instance.transform.SetParent(parent.transform);
        t = instance.GetComponent<T>();
        if (t == null)
        {
            Utility.Log("BaseObj does not have CUnityBase Script Error!!! " + filename);
            return null;
        }
        t.m_PrefabFilename = filename;
        t.InitAll();
        t.Reload();
        return t;
    }

    /// <summary>
    /// obj must carry a T made through this class, so that m_PrefabFilename holds the key the
    /// prefab was found under.
    /// </summary>
    public static void Release(GameObject obj)
    {
        T component = obj.GetComponent<T>();
        CResources.Instance().ReleasePrefab(component.m_PrefabFilename, component, true);
    }
}
