/*
 * Model component with an id, created from the "Char" package, that caches bone lookups by name.
 * GetBoneObject searches the model's transform tree once per name and keeps the hit. GetBonePos
 * converts a bone's world position into the model parent's space, so it can be compared with the
 * model's localPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CModelBase : CObjectBase
{
    /// <summary>
    /// Created in InitAll, so GetBoneObject needs InitAll to have run first.
    /// </summary>
    private Dictionary<string, GameObject> m_MyBoneCache;

    public static T CreateDialogModel<T> (GameObject parent, int id, string path) where T : CModelBase {
		if (parent == null) {
			// A null parent falls back to CResources' GameRoot.
			parent = CResources.Instance ().GameRoot;
		}
		T result = CGObjManager<T>.CreateDialogModel (parent,path, "Char");
		result.m_ID = id;
		return result;
	}
	public static T CreateModel<T>(GameObject parent,int id,string path) where T :CModelBase{
		if (parent == null) {
			parent = CResources.Instance ().GameRoot;
		}
		T t = CGObjManager<T>.Create (parent, path, "Char");
		t.m_ID = id;
		return t;
	}

    public static void ReleaseModel<T>(GameObject obj) where T : CModelBase
    {
        CGObjManager<T>.Release(obj);
    }

    public override void InitAll()
    {
        if (this.m_Inited)
        {
            return;
        }
        base.InitAll();
        this.m_MyBoneCache = new Dictionary<string, GameObject>();
    }

    public override GameObject GetBoneObject(string name)
    {
        if (name == null || name.Length < 1)
        {
            return null;
        }
        // A cached GameObject that has been destroyed compares equal to null under Unity's ==
        // operator, so its entry is dropped and searched again.
        if (this.m_MyBoneCache.ContainsKey(name))
        {
            if (this.m_MyBoneCache[name] != null)
            {
                return this.m_MyBoneCache[name];
            }
            this.m_MyBoneCache.Remove(name);
        }
        // The search skips the root and returns the first match among active children only.
        Transform tranForName = CObjectBase.GetTranForName(this.m_MyTran, name);
        if (tranForName == null)
        {
            return null;
        }
        this.m_MyBoneCache.Add(name, tranForName.gameObject);
        return tranForName.gameObject;
    }

    public override Vector3 GetBonePos(string name)
    {
        GameObject boneObject = this.GetBoneObject(name);
        if (boneObject == null)
        {
            // Falls back to the model's own local position when the bone is not found.
            return this.m_MyTran.localPosition;
        }
        return this.m_MyTran.parent.InverseTransformPoint(boneObject.transform.position);
    }
}
