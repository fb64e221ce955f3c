/*
 * Shares one terrain object per id through reference counts. The first time an id is requested,
 * CreateTerrain builds the object via CGObjManager.CreateAsync under GameRoot; after that it only
 * adds a reference. ReleaseTerrain drops one reference and releases the object when the count
 * reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTerrainBase : CObjectBase
{
    public static Dictionary<int, CTerrainBase> TerrainDict = new Dictionary<int, CTerrainBase>();
    /// <summary>
    /// Request counts for ids that are being built. The count moves onto the new object and the
    /// entry is removed within the same call.
    /// </summary>
    public static Dictionary<int, int> TerrainNewRef = new Dictionary<int, int>();

    private int m_Ref;

    public static void CreateTerrain(GameObject parent,int terrainid)
    {
        if(parent == null)
        {
            parent = CResources.Instance().GameRoot;
        }

        CTerrainBase tmpObj = null;
        if (TerrainDict.TryGetValue(terrainid, out tmpObj))
        {
            tmpObj.AddRef();
            return;
        }
        else if (TerrainNewRef.ContainsKey(terrainid))
        {
            TerrainNewRef[terrainid]++;
            return;
        }
        else
        {
            if (!TerrainNewRef.ContainsKey(terrainid))
            {
                TerrainNewRef.Add(terrainid, 1);
                tmpObj = CGObjManager<CTerrainBase>.CreateAsync(CResources.Instance().GameRoot,
                "MapModel/Terrain" + terrainid.ToString(),
                "Map");
                tmpObj.m_ID = terrainid;
                TerrainDict.Add(terrainid, tmpObj);
                // Hands the counted requests over to the object, so a fresh id starts at a count
                // of 1.
                for (int i = 0; i < TerrainNewRef[terrainid]; ++i)
                {
                    tmpObj.AddRef();
                }
                TerrainNewRef.Remove(terrainid);
            }
        }
    }

    public static void ReleaseTerrain(int terrainid)
    {
        CTerrainBase tmpObj = null;
        if (TerrainDict.TryGetValue(terrainid, out tmpObj))
        {
            // An unknown id is ignored. For example, three creates followed by three releases
            // bring the count from 3 to 0 and release the object.
            if (tmpObj.DecRef() <= 0)
            {
                TerrainDict.Remove(terrainid);
                CGObjManager<CTerrainBase>.Release(tmpObj.m_MyObj);
            }
        }
    }

    public void AddRef()
    {
        this.m_Ref ++;
        MonoBehaviour.print("AddRef:" + this.m_ID + " " + this.m_Ref);
    }

    public int DecRef()
    {
        this.m_Ref --;
        MonoBehaviour.print("DecRef:" + this.m_ID + " " + this.m_Ref);
        return this.m_Ref;
    }

    public override void Reload()
    {
        base.Reload();
        // Makes a reused object start again from zero references.
        this.m_Ref = 0;
    }

    public override void ReleaseAll()
    {
        base.ReleaseAll();
    }
}
