/*
 * Map item component that carries an id and is released through CGObjManager.
 */
using UnityEngine;

public class CMapThingBase : CObjectBase
{
    public int m_MapThingId;

    public static void ReleaseMapThing(GameObject obj)
    {
        CGObjManager<CMapThingBase>.Release(obj);
    }
}
