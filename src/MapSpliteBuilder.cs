/*
 * Editor-time tool for splitting a map into a grid of cells. For each active non-Terrain mesh,
 * SpliteMap clones it, groups the clone under a cell object named MapThing{shape}:{i}:{j} from its
 * x/z position relative to the terrain, and destroys the original. It then writes the grid
 * settings to a JSON file. CheckCollider gives those same meshes a MeshCollider and marks them
 * static. Both methods find or create a temporary MapThing{shape} root and destroy it at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


//地图动态加载 需要删除掉编辑器中的挂点 和 标记物
public class MapSpliteBuilder : MonoBehaviour
{
    /// <summary>
    /// Used in object names and in the JSON file name.
    /// </summary>
    public int mapshape;
    public float mapHeight;
    public float mapWidth;
    public int terrainId;

    //* 需要计算的中心点
    public Vector3 center = Vector3.zero;

    //* 需要计算的大小（立方体）

    public Vector3 size = new Vector3(50, 50, 50);

    /// <summary>
    /// Cell size in world units, with width along x and height along z.
    /// </summary>
    public float cellHeight = 20;
    public float cellWidth = 20;

    /// <summary>
    /// Each get creates a new GameObject, so a new builder is added to a fresh object every time.
    /// </summary>
    public static MapSpliteBuilder Instance
    {
        get
        {
            GameObject mapsplite = new GameObject("Map Splite Builder");
            MapSpliteBuilder builde = mapsplite.GetComponent<MapSpliteBuilder>();
            if (builde == null)
            {
                builde = mapsplite.AddComponent<MapSpliteBuilder>();
            }
            return builde;
        }
    }

    public void CheckCollider()
    {
        GameObject MapThingObject = GameObject.Find("MapThing" + mapshape);
        if (MapThingObject == null)
        {
            MapThingObject = new GameObject("MapThing" + mapshape);
            MapThingObject.AddComponent<CMapThingBase>();
        }
        // Only active MeshRenderers are visited, and Terrain-tagged objects are left untouched.
        foreach (MeshRenderer renderer in FindObjectsOfType(typeof(MeshRenderer)))
        {
            if (renderer != null && renderer.gameObject.activeInHierarchy)
            {
                GameObject go = renderer.transform.gameObject;
                // 忽略Teraain
                if (go.tag != "Terrain")
                {
                    if (go.GetComponent<MeshCollider>() == null)
                        go.AddComponent<MeshCollider>();
                    // 设置静态属性
                    go.isStatic = true;
                }
            }
        }

        // The root found or made above is destroyed before returning.
        DestroyImmediate(MapThingObject);
    }

    public void SpliteMap()
    {
        GameObject MapThingObject = GameObject.Find("MapThing" + mapshape);
        if (MapThingObject == null)
        {
            MapThingObject = new GameObject("MapThing" + mapshape);
            MapThingObject.AddComponent<CMapThingBase>();
        }

        Vector3 offset;
        offset = new Vector3();
        //获得当前地图的对象
        GameObject Terrain = GameObject.Find("Terrain" + terrainId);
        // The terrain position is the grid origin for cell indices.
        offset = Terrain.transform.position;


        // Cell counts round up: mapHeight 110 with cellHeight 20 gives 5.5, so 6 rows.
        int height = int.Parse(Mathf.Ceil(mapHeight / cellHeight).ToString());
        int width = int.Parse(Mathf.Ceil(mapWidth / cellWidth).ToString());

        // Indexed as [column along x, row along z].
        GameObject[,] mapthingarray = new GameObject[width, height];

        // FindObjectsOfType returns its array before the loop runs, so clones made inside the loop
        // are never visited.
        foreach (MeshRenderer renderer in FindObjectsOfType(typeof(MeshRenderer)))
        {
            if (renderer != null && renderer.gameObject.activeInHierarchy)
            {
                GameObject go = renderer.transform.gameObject;
                // 忽略Teraain
                if (go.tag != "Terrain")
                {
                    // 产生对象副本
                    GameObject go2 = Instantiate(go, go.transform.position, go.transform.rotation);
                    // 副本命名为原对象名，而不是克隆对象名
                    go2.name = go2.name.Replace("(Clone)", string.Empty);
                    // Parented under the root first, and the cell index below reads the clone's
                    // localPosition under it.
                    go2.transform.SetParent(MapThingObject.transform);
                    // 设置静态属性
                    go2.isStatic = true;


                    //  判断该地图对象出自那个地图数据小块的范围
                    int i = Mathf.Clamp((int)((go2.transform.localPosition.x - offset.x) / cellWidth), 0, width - 1);
                    // Cell index example: x 45, terrain x 5, cellWidth 20 gives (45 - 5) / 20 = 2;
                    // a mesh at or past the map's edge, or before the terrain, goes to the edge cell.
                    int j = Mathf.Clamp((int)((go2.transform.localPosition.z - offset.z) / cellHeight), 0, height - 1);

                    Utility.Log("-------------------------   " + go2.name + "         " + i + "    " + j);

                    // A cell object is created only when its first mesh arrives, so empty cells
                    // have no object.
                    GameObject dataObject = mapthingarray[i, j];

                    if (dataObject == null)
                    {
                        dataObject = new GameObject("MapThing" + mapshape + ":" + i + ":" + j);
                        dataObject.AddComponent<CMapThingBase>();
                        mapthingarray[i, j] = dataObject;
                    }
                    go2.transform.SetParent(dataObject.transform);
                    //删除以前的对象

                    DestroyImmediate(go);
                }
            }
        }
        BuildJson();
        // Cell objects sit at the scene root rather than under the root, so they outlive this
        // destroy.
        DestroyImmediate(MapThingObject);
    }


    private void BuildJson()
    {
        List<string> filelines = new List<string>();
        try
        {
            filelines.Add("{");
            if (ReadMapThingJson(filelines))
            {
                filelines.Add("}");
                // Writes the lines as UTF-8 to
                // StreamingAssets/Data/MapData/MapThing{mapshape}.json.
                File.WriteAllLines(Application.dataPath + string.Format("/StreamingAssets/Data/MapData/MapThing{0}.json", mapshape), filelines.ToArray(), System.Text.Encoding.UTF8);
            }
        }
        catch (System.Exception ex)
        {
            // Failures are logged and not rethrown, and no file is written.
            Debug.LogError("error:" + ex.ToString());
        }
    }
    /// <summary>
    /// Always returns true. Every field but the last ends in a comma, so the closing brace makes a
    /// complete object.
    /// </summary>
    private bool ReadMapThingJson(List<string> fileline)
    {
        fileline.Add("\t\"mapshape\":" + mapshape + ",");
        fileline.Add("\t\"mapHeight\":" + mapHeight + ",");
        fileline.Add("\t\"mapWidth\":" + mapWidth + ",");
        fileline.Add("\t\"cellWidth\":" + cellWidth + ",");
        fileline.Add("\t\"cellHeight\":" + cellHeight);
        return true;
    }
}
