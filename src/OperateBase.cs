/*
 * Base MonoBehaviour whose virtual hooks do nothing or return defaults until a subclass overrides
 * them. The hooks pick a map point from a screen position, check objects for release, set up a
 * camera, and supply the 3D and 2D cameras. It also holds a static instance slot and a
 * last-position property.
 */
using UnityEngine;
using XLua;

public class OperateBase : MonoBehaviour
{
    public static OperateBase s_Instance = null;

    private Vector3 _LastPos;

    public Vector3 m_LastPos    {
        set { _LastPos = value; }       
        get { return _LastPos; }
     

    
    }

    /// <summary>
    /// 拾取地图
    /// </summary>
    /// <param name="screenpos"></param>
    /// <param name="pos"></param>
    public virtual void PickMap(Vector3 screenpos,out Vector3 pos)
    {
        // The default always gives the origin, so callers get Vector3.zero unless a subclass does
        // the picking.
        pos = Vector3.zero;
    }
    /// <summary>
    /// 检查对象是否需要释放
    /// </summary>
    /// <param name="obj"></param>
    public virtual void CheckRelease(GameObject obj)
    {
    }
    /// <summary>
    /// 检查摄像机是否需要设定固定位置和固定方向
    /// </summary>
    /// <param name="cobj"></param>
    public virtual void Set3DCamera(Camera cobj)
    {
    }

    public virtual Camera Get3DCamera()
    {
        return null;
    }

    public virtual Camera Get2DCamera()
    {
        return null;
    }

}
