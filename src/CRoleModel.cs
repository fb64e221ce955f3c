/*
 * Builds a model under this object from incoming data through the static m_BuildModelFun. The
 * previous model is released first, so at most one is held at a time. The delegate is shared by
 * every instance and must be set before data arrives.
 */
using UnityEngine;
using XLua;

public class CRoleModel : CComponentBase
{
    CModelBase m_Modle;
    public static BuildRoleModel m_BuildModelFun;
    public CRoleModel() { }

    protected override void Init()
    {

    }

    protected override void DataCB(object result)
    {
        ReleaseModel();
        m_Modle = m_BuildModelFun.Invoke(m_MyObj,result);
    }

    void ReleaseModel()
    {
        if (m_Modle != null)
        {
            m_Modle.SetLayer(m_Modle.m_MyObj, 12);
            CModelBase.ReleaseModel<CModelBase>(m_Modle.m_MyObj);
            m_Modle = null;
        }
    }

    public override void Destroy()
    {
        ReleaseModel();
        base.Destroy();
    }

}
