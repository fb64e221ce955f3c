/*
 * Creates and releases building objects through CGObjManager under the requested component type,
 * and keeps per-building fields and a collider toggle.
 */
using Client.ResourceSystem;
using UnityEngine;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
// ReSharper disable once CheckNamespace
public class BuildingModel : CBuildingAni
{
    public BoxCollider g_BoxCol;

    [HideInInspector]
    public int g_Type;

    [HideInInspector]
    public string g_ModelId;

    public static T CreateBuilding<T>(GameObject parent, string path, string package) where T : BuildingModel
    {
        return CGObjManager<T>.Create(parent, path, package);
    }

    public static void ReleaseBuilding<T>(GameObject obj) where T : BuildingModel
    {
        CGObjManager<T>.Release(obj);
    }

    /// <summary>
    /// Non-generic pair fixed to CGObjManager&lt;BuildingModel&gt;, which is a separate generic
    /// instantiation from CGObjManager&lt;T&gt; for any subtype T, so each create should be matched
    /// with the release from the same pair.
    /// </summary>
    public static BuildingModel CreateLuaBuilding(GameObject parent, string path, string package)
    {
        return CGObjManager<BuildingModel>.Create(parent, path, package);
    }

    public static void ReleaseLuaBuilding(GameObject obj)
    {
        CGObjManager<BuildingModel>.Release(obj);
    }

    /// <summary>
    /// g_BoxCol has to be assigned before this is called.
    /// </summary>
    public void ShowBoxCollider(bool toShow)
    {
        g_BoxCol.enabled = toShow;
    }
}
