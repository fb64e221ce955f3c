/*
 * Merges skinned mesh parts into one SkinnedMeshRenderer on a root, or rebinds parts to another
 * skeleton. Combine and CombineSkin gather each part's mesh, UVs, main texture and bones in
 * renderer order, then bake the meshes into one, pack the textures into an atlas and remap the UVs
 * into the packed rects. Combine takes the renderers under the root, removes the part objects
 * other than root and then this component, while CombineSkin takes a given list and leaves the
 * parts in place. Both BindSkinToBone overloads instead copy each part onto a new object whose
 * bones are found by name under given bone roots through getBone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CombineMesher : MonoBehaviour
{
    //atlas map one tex to one tex
    public bool m_OneTex = false;

    //combine mesh
    public void Combine( Transform root )
    {
        // Combine runs once: part objects are destroyed as they are read, and the CombineMesher on
        // this object is removed at the end. With no SkinnedMeshRenderer under or on root, only
        // the name fix below happens.
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        Material sharedMaterial = null;

        List<Transform> bones = new List<Transform>();
        // Holds every transform under root, root included; part bones are matched to these by
        // name.
        Transform[] allbones = root.GetComponentsInChildren<Transform>();
        List<Texture2D> textures = new List<Texture2D>();
        int width = 0;
        int height = 0;
        int countUV = 0;

        List<Vector2[]> uvAs = new List<Vector2[]>();
        // The atlas rect of each UV array, -1 for a part without a main texture.
        List<int> uvRects = new List<int>();

        string name = gameObject.name;
        // For example, "Hero(Clone)" becomes "Hero", which also names the mesh, material and atlas
        // made below.
        name= name.Replace( "(Clone)", string.Empty );
        gameObject.name= name;

        // obtain mats & meshes
        SkinnedMeshRenderer[] smrs = root.GetComponentsInChildren<SkinnedMeshRenderer>();
        if ( smrs.Length <= 0 )
            return;
        
        for ( int i = 0; i < smrs.Length; i++ )
        {
            SkinnedMeshRenderer smr = smrs[i];

            // The first part's material is copied once and used for the whole result; other parts
            // contribute only their main textures.
            if ( sharedMaterial == null )
            {
                sharedMaterial = Instantiate( smr.sharedMaterial );
            }

            // combine meshes
            // CombineMeshes copies a mesh's whole vertex list for each instance, so a part with
            // several submeshes is first made one (assigning its triangles leaves one submesh).
            Mesh mesh = smr.sharedMesh;
            if ( mesh.subMeshCount > 1 )
            {
                mesh = Instantiate( mesh );
                mesh.triangles = mesh.triangles;
            }
            // After the step above the mesh has one submesh, so each part adds one instance.
            for ( int sub = 0; sub < mesh.subMeshCount; sub++ )
            {
                CombineInstance combineInstance = new CombineInstance();
                combineInstance.mesh = mesh;
                combineInstance.subMeshIndex = sub;
                combineInstances.Add( combineInstance );
            }

            // uvAs keeps one UV array per renderer in renderer order; the remap below finds each
            // one's atlas rect through uvRects.
            uvAs.Add( smr.sharedMesh.uv );
            // Sum of the parts' UV counts. The new UV array must match the combined vertex count,
            // so each part needs one UV per vertex.
            countUV+= smr.sharedMesh.uv.Length;
            // Stores the index the texture is about to take in textures. For example, parts A
            // (textured), B (untextured) and C (textured) give {0, -1, 1}. PackTextures returns
            // rects in input order, so rects[1] is C's.
            uvRects.Add( smr.material.mainTexture != null ? textures.Count : -1 );
            // --------------------------------------
            // merge atlas

            if ( smr.material.mainTexture != null )
            {
                textures.Add( smr.GetComponent<Renderer>().material.mainTexture as Texture2D );
                width+= smr.GetComponent<Renderer>().material.mainTexture.width;
                height+= smr.GetComponent<Renderer>().material.mainTexture.height;
            }

            // combine bones
            for ( int b = 0; b < smr.bones.Length; b++ )
            {
                Transform bone = smr.bones[b];
                if ( bone == null )
                    continue;

                // The first same-named transform under root wins, and a bone with no match adds
                // nothing.
                for ( int ab = 0; ab < allbones.Length; ab++ )
                {
                    Transform abone = allbones[ab];
                    if ( abone == null )
                        continue;

                    if ( abone.name != bone.name )
                        continue;

                    bones.Add( abone );

                    break;
                }
            }

            // The source part is removed right after it is read, while its sharedMesh is still
            // referenced by the combine instances; a renderer on the root itself stays and takes
            // the result.
            if ( smr.transform != root )
                DestroyImmediate( smr.gameObject );
        }

        smrs = null;
        SkinnedMeshRenderer smro = null;

		// A renderer already on root is reused with its mesh replaced; otherwise one is added.
		smro = root.gameObject.GetComponent<SkinnedMeshRenderer>();
		
		if (!smro)
		smro = root.gameObject.AddComponent<SkinnedMeshRenderer>();
		
        smro.sharedMesh = new Mesh();
        smro.sharedMesh.name = name + "_mesh";
        
        // Merges all instances into one submesh and ignores transforms (useMatrices false), so
        // vertices stay in each part's own mesh space.
        smro.sharedMesh.CombineMeshes( combineInstances.ToArray(), true, false );

        // The part bones that found a match, concatenated in part order.
        smro.bones = bones.ToArray();
        smro.material = sharedMaterial;
        smro.material.name = name + "_material";

        // --------------------------------------
        // merge atlas
        Texture2D atlas = new Texture2D(1024, 512, TextureFormat.ETC2_RGB, true, true);
        Rect[] rects = atlas.PackTextures( textures.ToArray(), 0, 1024, false );
        atlas.Compress( true );
        // re-map uv's
        Vector2[] uvs_new = new Vector2[countUV];
        atlas.name = name + "_atlas";
        
        int countI = 0;

        // m_OneTex keeps the parts' UVs as they are instead of moving them into their packed
        // rects.
        if ( m_OneTex )
        {
            for ( int i = 0; i < uvAs.Count; i++ )
            {
                for ( int j = 0; j < uvAs[i].Length; j++ )
                {
                    Vector2 uv = uvAs[i][j];
                    uvs_new[countI].x = uv.x;
                    uvs_new[countI].y = uv.y;
                    countI++;
                }
            }
        }
        else
        {
            for ( int i = 0; i < uvAs.Count; i++ )
            {
                // A part without a texture has no rect and keeps its UVs.
                Rect rect = uvRects[i] < 0 ? new Rect( 0, 0, 1, 1 ) : rects[uvRects[i]];
                for ( int j = 0; j < uvAs[i].Length; j++ )
                {
                    Vector2 uv = uvAs[i][j];
                    // Mathf.Lerp clamps, so UVs outside 0..1 land on the rect's edge. For example,
                    // a rect with xMin 0.5, xMax 1, yMin 0 and yMax 0.5 maps uv (0.2, 0.6) to
                    // (0.6, 0.3).
                    uvs_new[countI].x = Mathf.Lerp( rect.xMin, rect.xMax, uv.x );
                    uvs_new[countI].y = Mathf.Lerp( rect.yMin, rect.yMax, uv.y );
                    countI++;
                }
            }
        }

        

        CombineTextureBase ctb=gameObject.GetComponent<CombineTextureBase>();
        // A texture set on a CombineTextureBase here replaces the packed atlas, which is
        // destroyed. The UVs are still the ones computed above, so that texture must follow the
        // same layout.
        if(ctb&&ctb.m_CombineTexture)
        {
            DestroyImmediate(atlas);
            smro.material.mainTexture= ctb.m_CombineTexture;
        }
        else
        {
            smro.material.mainTexture = atlas;
        }

        // Set after CombineMeshes has given the mesh its vertices, since a UV array must match the
        // vertex count.
        smro.sharedMesh.uv = uvs_new;
        CombineMesher mesher= gameObject.GetComponent<CombineMesher>();
        // Removes the CombineMesher found on this object, so Combine is not run from it again.
        DestroyImmediate(mesher);
    }

    //combine mesh
    public void CombineSkin( Transform root ,List<SkinnedMeshRenderer> Skins)
    {
        // Follows the same steps as Combine but over Skins. The parts keep their objects and this
        // component stays, so it can be called again; bones are still matched under root.
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        Material sharedMaterial = null;

        List<Transform> bones = new List<Transform>();
        Transform[] allbones = root.GetComponentsInChildren<Transform>();
        List<Texture2D> textures = new List<Texture2D>();
        int width = 0;
        int height = 0;
        int countUV = 0;

        List<Vector2[]> uvAs = new List<Vector2[]>();
        // The atlas rect of each UV array, -1 for a part without a main texture.
        List<int> uvRects = new List<int>();

        string name = gameObject.name;
        name = name.Replace("(Clone)", string.Empty);
        gameObject.name = name;

        // obtain mats & meshes
        SkinnedMeshRenderer[] smrs = Skins.ToArray();
        // An empty Skins list returns before any renderer on root is touched.
        if (smrs.Length <= 0)
            return;

        for (int i = 0; i < smrs.Length; i++)
        {
            SkinnedMeshRenderer smr = smrs[i];

            if (sharedMaterial == null)
            {
                sharedMaterial = Instantiate(smr.sharedMaterial);
            }

            // combine meshes
            // A part with several submeshes is first made one, as in Combine.
            Mesh mesh = smr.sharedMesh;
            if (mesh.subMeshCount > 1)
            {
                mesh = Instantiate(mesh);
                mesh.triangles = mesh.triangles;
            }
            for (int sub = 0; sub < mesh.subMeshCount; sub++)
            {
                CombineInstance combineInstance = new CombineInstance();
                combineInstance.mesh = mesh;
                combineInstance.subMeshIndex = sub;
                combineInstances.Add(combineInstance);
            }

            uvAs.Add(smr.sharedMesh.uv);
            countUV += smr.sharedMesh.uv.Length;
            uvRects.Add(smr.material.mainTexture != null ? textures.Count : -1);
            // --------------------------------------
            // merge atlas

            if (smr.material.mainTexture != null)
            {
                textures.Add(smr.GetComponent<Renderer>().material.mainTexture as Texture2D);
                width += smr.GetComponent<Renderer>().material.mainTexture.width;
                height += smr.GetComponent<Renderer>().material.mainTexture.height;
            }

            // combine bones
            for (int b = 0; b < smr.bones.Length; b++)
            {
                Transform bone = smr.bones[b];
                if (bone == null)
                    continue;

                for (int ab = 0; ab < allbones.Length; ab++)
                {
                    Transform abone = allbones[ab];
                    if (abone == null)
                        continue;

                    if (abone.name != bone.name)
                        continue;

                    bones.Add(abone);

                    break;
                }
            }

        }

        smrs = null;
        SkinnedMeshRenderer smro = null;

        smro = root.gameObject.GetComponent<SkinnedMeshRenderer>();

        if (!smro)
            smro = root.gameObject.AddComponent<SkinnedMeshRenderer>();

        smro.sharedMesh = new Mesh();
        smro.sharedMesh.name = name + "_mesh";

        smro.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);

        smro.bones = bones.ToArray();
        smro.material = sharedMaterial;
        smro.material.name = name + "_material";

        // --------------------------------------
        // merge atlas
        Texture2D atlas = new Texture2D(1024, 512, TextureFormat.ETC2_RGB, true, true);
        Rect[] rects = atlas.PackTextures(textures.ToArray(), 0, 1024, false);
        atlas.Compress(true);
        // re-map uv's
        Vector2[] uvs_new = new Vector2[countUV];
        atlas.name = name + "_atlas";

        int countI = 0;

        if (m_OneTex)
        {
            for (int i = 0; i < uvAs.Count; i++)
            {
                for (int j = 0; j < uvAs[i].Length; j++)
                {
                    Vector2 uv = uvAs[i][j];
                    uvs_new[countI].x = uv.x;
                    uvs_new[countI].y = uv.y;
                    countI++;
                }
            }
        }
        else
        {
            for (int i = 0; i < uvAs.Count; i++)
            {
                Rect rect = uvRects[i] < 0 ? new Rect(0, 0, 1, 1) : rects[uvRects[i]];
                for (int j = 0; j < uvAs[i].Length; j++)
                {
                    Vector2 uv = uvAs[i][j];
                    uvs_new[countI].x = Mathf.Lerp(rect.xMin, rect.xMax, uv.x);
                    uvs_new[countI].y = Mathf.Lerp(rect.yMin, rect.yMax, uv.y);
                    countI++;
                }
            }
        }



        CombineTextureBase ctb = gameObject.GetComponent<CombineTextureBase>();
        if (ctb && ctb.m_CombineTexture)
        {
            DestroyImmediate(atlas);
            smro.material.mainTexture = ctb.m_CombineTexture;
        }
        else
        {
            smro.material.mainTexture = atlas;
        }

        smro.sharedMesh.uv = uvs_new;
    }

    /// <summary>
    /// Searches the bone roots in order, checking each root's own name before the transform
    /// CObjectBase.GetTranForName returns for it, and returns the first hit or null.
    /// </summary>
    private Transform getBone( string name, List<Transform> boneroots)
    {
        for (int i = 0; i < boneroots.Count; i++)
        {
            if (name == boneroots[i].name)
            {
                return boneroots[i];
            }

            Transform tran = CObjectBase.GetTranForName(boneroots[i], name);

            if (tran)
            {
                return tran;
            }
        }

        return null;
    }

    /// <summary>
    /// Copies every skinned part under root onto a new child of root whose bones are looked up by
    /// name in boneroots. The source parts stay, and the new objects are appended to newskin. The
    /// parts are collected before any copy is made, so the copies are not processed again.
    /// </summary>
    public void BindSkinToBone( Transform root, List<Transform> boneroots, List<GameObject> newskin )
    {
        SkinnedMeshRenderer[] smrs = root.GetComponentsInChildren<SkinnedMeshRenderer>();
        if ( smrs.Length <= 0 )
            return;

        for ( int i = 0; i < smrs.Length; i++ )
        {
            SkinnedMeshRenderer smr = smrs[i];

            // combine bones
            List<Transform> bones = new List<Transform>();
            for ( int b = 0; b < smr.bones.Length; b++ )
            {
                Transform bone = smr.bones[b];
                if ( bone == null )
                    continue;

                // A name found under no bone root adds a null entry rather than being skipped.
                bones.Add( getBone( bone.name, boneroots ) );
            }

            List<CombineInstance> combineInstances = new List<CombineInstance>();
            // A part with several submeshes is first made one, as in Combine.
            Mesh mesh = smr.sharedMesh;
            if ( mesh.subMeshCount > 1 )
            {
                mesh = Instantiate( mesh );
                mesh.triangles = mesh.triangles;
            }
            for ( int sub = 0; sub < mesh.subMeshCount; sub++ )
            {
                CombineInstance combineInstance = new CombineInstance();
                combineInstance.mesh = mesh;
                combineInstance.subMeshIndex = sub;
                combineInstances.Add( combineInstance );
            }
            
            GameObject obj = new GameObject( smr.name );
            newskin.Add( obj );
            obj.transform.SetParent( root );
            obj.layer= root.gameObject.layer;
            obj.transform.localPosition= Vector3.zero;
            
            SkinnedMeshRenderer smro2 = obj.AddComponent<SkinnedMeshRenderer>();
            smro2.sharedMesh = new Mesh();
            smro2.sharedMesh.name = smr.sharedMesh.name;
            // useMatrices false keeps the vertices in the source mesh's space, and the new object
            // sits at zero local position under root.
            smro2.sharedMesh.CombineMeshes( combineInstances.ToArray(), true, false );
            smro2.bones = bones.ToArray();
            // Each source part needs a rootBone, whose name is looked up the same way.
            smro2.rootBone = getBone( smr.rootBone.name, boneroots );
            // Each copy gets its own instance of the part's material.
            smro2.material = Instantiate( smr.sharedMaterial );
        }

        smrs = null;
    }

    /// <summary>
    /// Makes the same copy per skinned part, but for each CObjectBase in skins: it reads the
    /// renderers under its m_MyObj and parents the copies to this component's transform and layer.
    /// </summary>
    public void BindSkinToBone( Dictionary<int,CObjectBase> skins, List<Transform> boneroots, Dictionary<int, GameObject> newskin )
    {
        foreach (KeyValuePair<int,CObjectBase> item in skins)
        {
            SkinnedMeshRenderer[] smrs = item.Value.m_MyObj.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (smrs.Length <= 0)
                continue;
            for (int i = 0; i < smrs.Length; i++)
            {
                SkinnedMeshRenderer smr = smrs[i];
                if (smr == null)
                    continue;

                // combine bones
                List<Transform> bones = new List<Transform>();
                for (int b = 0; b < smr.bones.Length; b++)
                {
                    Transform bone = smr.bones[b];
                    if (bone == null)
                        continue;

                    bones.Add(getBone(bone.name, boneroots));
                }

                List<CombineInstance> combineInstances = new List<CombineInstance>();
                // A part with several submeshes is first made one, as in Combine.
                Mesh mesh = smr.sharedMesh;
                if (mesh.subMeshCount > 1)
                {
                    mesh = Instantiate(mesh);
                    mesh.triangles = mesh.triangles;
                }
                for (int sub = 0; sub < mesh.subMeshCount; sub++)
                {
                    CombineInstance combineInstance = new CombineInstance();
                    combineInstance.mesh = mesh;
                    combineInstance.subMeshIndex = sub;
                    combineInstances.Add(combineInstance);
                }

                GameObject obj = new GameObject(smr.name);
                // The key is the skin key plus 10 per renderer index, so key 3 with three
                // renderers gives 3, 13 and 23. Keys must stay distinct or Dictionary.Add throws;
                // skin keys 3 and 13 collide when skin 3 has two renderers.
                newskin.Add( item.Key+i*10, obj);
                obj.transform.SetParent(transform);
                obj.layer = transform.gameObject.layer;
                obj.transform.localPosition = Vector3.zero;

                SkinnedMeshRenderer smro2 = obj.AddComponent<SkinnedMeshRenderer>();
                smro2.sharedMesh = new Mesh();
                smro2.sharedMesh.name = smr.sharedMesh.name;
                smro2.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, false);
                smro2.bones = bones.ToArray();
                // Needs a rootBone on each part, as in the overload above.
                smro2.rootBone = getBone(smr.rootBone.name, boneroots);
                smro2.material = Instantiate(smr.sharedMaterial);
            }
        }
        
    }
}
