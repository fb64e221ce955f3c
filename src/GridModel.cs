/*
 * Grid tile object created and released through CGObjManager, carrying its type and tile
 * coordinates.
 */
using Client.ResourceSystem;
using UnityEngine;

public class GridModel : CObjectBase
{
    [HideInInspector]
    public int g_Type;

    [HideInInspector]
    public int g_TileX;

    [HideInInspector]
    public int g_TileZ;

	[HideInInspector]
    public Renderer g_Renderer;
	
    public static T CreateGrid<T>(GameObject parent, string path, string package) where T : GridModel
    {
        return CGObjManager<T>.Create(parent, path, package);
    }

    public static void ReleaseGrid<T>(GameObject obj) where T : GridModel
    {
        CGObjManager<T>.Release(obj);
    }

    public override void InitAll()
    {
        base.InitAll();
        // Caches the Renderer after base initialization; it is null when the object has no
        // Renderer.
        g_Renderer = GetComponent<Renderer>();
    }
}
