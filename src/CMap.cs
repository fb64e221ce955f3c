/*
 * Creates and releases map objects through CGObjManager, naming the object after the shape id
 * while storing the map id; the overrides only defer to CMapBase.
 */
using UnityEngine;

public class CMap : CMapBase
{
    
    //设置地图
    public static CMap CreateMap(GameObject parent, int mapid, int shapeid)
    {
        // A null parent falls back to the game root.
        if( parent == null) {
            parent = CResources.Instance().GameRoot;
        }
        CMap ret =  CGObjManager<CMap>.Create(parent, "Map" + shapeid.ToString(), "Map");
        ret.m_ID = mapid;

        return ret;
    }

    //释放地图
    public static void ReleaseMap(GameObject obj) {
        CGObjManager<CMap>.Release(obj);
    }

    public override void Reload() {

        base.Reload();
    }

    //释放自身
    public override void ReleaseAll() {
        base.ReleaseAll();
    }

    public override void UpdatePlayer() {
        base.UpdatePlayer();
    }
};
