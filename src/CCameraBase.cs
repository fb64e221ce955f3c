/*
 * Creates and releases camera objects of a chosen subclass through CGObjManager.
 */
using UnityEngine;

public class CCameraBase : CObjectBase
{
    public CCameraBase()
    {
    }
    
    static public T CreateCamera<T>(GameObject parent, int id, string filename) where T : CCameraBase
    {
        // A null parent falls back to CResources.Instance().GameRoot, and the given id is stored
        // on the created camera.
        if (parent == null)
        {
            parent = CResources.Instance().GameRoot;
        }

        T camera = CGObjManager<T>.Create(parent, filename, "Camera");
        camera.m_ID = id;

        return camera;
    }

    static public void ReleaseCamera<T>(GameObject obj) where T : CCameraBase
    {
        CGObjManager<T>.Release(obj);
    }
}
