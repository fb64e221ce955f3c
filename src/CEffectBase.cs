/*
 * Base for effects on top of CModelBase: static helpers create or release an effect through
 * CGObjManager<T> and tag new instances with an id. The virtual shooting, throwing, line, size and
 * playback methods do nothing here and are meant to be overridden. Completion is exposed read-only
 * through m_Complete.
 */
using UnityEngine;

public class CEffectBase : CModelBase
{
    protected bool _Complete = false;

    /// <summary>
    /// Read-only view of _Complete, which starts false and only this class or derived classes can
    /// change.
    /// </summary>
    public bool m_Complete
    {
        get
        {
            return this._Complete;
        }
    }

    /// <summary>
    /// 创建一个特效
    /// </summary>
    /// <param name="gobj">特效句柄</param>
    /// <param name="path">特效路径</param>
    public static T CreateEffect<T>(GameObject gobj, int id, string path, string package) where T : CEffectBase
    {
        // Both factories differ only in the CGObjManager method called; m_ID is set after it
        // returns, so the id is not yet set while the manager builds the instance.
        T cinstance = CGObjManager<T>.Create(gobj, path, package);
        cinstance.m_ID = id;
        return cinstance;

    }
    //创建对话框的动画 
    public static T CreateDialogEffect<T>(GameObject gobj, int id, string path, string package) where T : CEffectBase
    {
        T cinstance = CGObjManager<T>.CreateDialog(gobj, path, package);
        cinstance.m_ID = id;
        return cinstance;

    }


    public static void ReleaseEffect<T>(GameObject obj) where T : CEffectBase
    {
        // Only the GameObject is passed; T selects which CGObjManager<T> receives it.
        CGObjManager<T>.Release(obj);
    }

    /// <summary>
    /// 射出子弹的速度
    /// </summary>
    public virtual void ShootSpeed(Vector3 pos, int targetID, string targetBone,
                        float speeed, float expX, float expY, float expZ)
    { }
    /// <summary>
    /// 射出子弹花费的时间
    /// </summary>
    public virtual void ShootTime(Vector3 pos, int targetID, string targetBone,
                        float time, float expX, float expY, float expZ)
    { }

    /// <summary>
    /// 射出子弹到达指定位置
    /// </summary>
    /// <param name="speed">飞行速度</param>
    public virtual void ShootPos(Vector3 pos, Vector3 targetPos, float speed)
    { }
    /// <summary>
    /// 在pos位置上扔出一个飞行物，到达targetPos的位置上
    /// </summary>
    /// <param name="pos">起始位置</param>
    /// <param name="targetPos">目标位置</param>
    /// <param name="speed">飞行速度</param>
    public virtual void ThrowPos(Vector3 pos, Vector3 targetPos, float speed)
    { }

    public virtual void Play()
    { }
    public virtual void StopTime()
    { }
    //在一个骨骼上面画出连接线
    public virtual void SetLine(CPlayerBase attPlayer, CPlayerBase target, string boneName, int dis)
    { }
    /// <summary>
    /// 设置大小
    /// </summary>
    /// <param name="size"></param>
    public virtual void SetSize(float size)
    { }

}
