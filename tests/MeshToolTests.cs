using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The mesh and map tools on plain objects: combining skinned parts, splitting a map into cells,
// the camera's ground view against the map's bounds.
[Collection("Engine")]
public class MeshToolTests
{
    static SkinnedMeshRenderer Part(GameObject go, Mesh mesh, Texture2D tex)
    {
        SkinnedMeshRenderer smr = go.AddComponent<SkinnedMeshRenderer>();
        smr.sharedMesh = mesh;
        smr.sharedMaterial = new Material((Shader)null) { mainTexture = tex };
        return smr;
    }

    // A part of two submeshes (6 vertices) without a texture, then a textured triangle: 9 vertices
    // and 9 UVs. Combine keeps a root that carries a part itself.
    [Fact]
    public void CombineAndCombineSkin_SubmeshesUntexturedPartsAndRootPart()
    {
        Mesh tri = new Mesh { vertices = new Vector3[3], uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) } };
        Mesh two = new Mesh();
        two.CombineMeshes(new[] { new CombineInstance { mesh = tri }, new CombineInstance { mesh = tri } }, false, false);
        Assert.Equal(2, two.subMeshCount);

        GameObject root = new GameObject("Body"), arm = new GameObject("Arm");
        arm.transform.SetParent(root.transform);
        Part(root, two, null);
        Part(arm, tri, new Texture2D(4, 4));
        root.AddComponent<CombineMesher>().Combine(root.transform);
        Assert.False(root == null);
        Mesh combined = root.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        Assert.Equal(9, combined.vertices.Length);
        Assert.Equal(9, combined.uv.Length);

        GameObject skinRoot = new GameObject("Skin");
        List<SkinnedMeshRenderer> skins = new List<SkinnedMeshRenderer> { Part(new GameObject("Leg"), two, null), Part(new GameObject("Hand"), tri, new Texture2D(4, 4)) };
        skinRoot.AddComponent<CombineMesher>().CombineSkin(skinRoot.transform, skins);
        combined = skinRoot.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        Assert.Equal(9, combined.vertices.Length);
        Assert.Equal(9, combined.uv.Length);
        foreach (Object o in new Object[] { root, skinRoot, skins[0].gameObject, skins[1].gameObject }) Object.DestroyImmediate(o);
    }

    // A mesh on the map's far edge (x 100 of a 100-wide map in 20-wide cells) goes to the last cell.
    [Fact]
    public void SpliteMap_MeshOnTheMapsEdge()
    {
        GameObject terrain = new GameObject("Terrain0"), rock = new GameObject("Rock");
        rock.AddComponent<MeshRenderer>();
        rock.transform.position = new Vector3(100, 0, 10);
        MapSpliteBuilder builder = MapSpliteBuilder.Instance;
        builder.mapWidth = builder.mapHeight = 100;
        builder.SpliteMap();
        GameObject cell = GameObject.Find("MapThing0:4:0");
        Assert.Equal("Rock", cell.transform.GetChild(0).name);
        foreach (Object o in new Object[] { terrain, builder.gameObject, cell }) Object.DestroyImmediate(o);
    }

    // A camera 40 up, looking down at 45 degrees, sees the near ground edge inside the map's
    // +-86 and the far one 137 out to each side: it must pull back 51.
    [Fact]
    public void CameraPlaneView_FarEdgeWiderThanTheMap()
    {
        GameObject go = new GameObject("View");
        go.transform.position = new Vector3(0, 40, -80);
        go.transform.rotation = Quaternion.Euler(45, 0, 0);
        CameraPlaneView view = go.AddComponent<CameraPlaneView>();
        view.viewCamera = go.AddComponent<Camera>();
        Host.Step();
        Host.Step();
        Assert.True(CameraPlaneView.backX1);
        Assert.InRange(CameraPlaneView.backDisX, 50f, 52f);
        Object.DestroyImmediate(go);
    }
}
