/*
 * Drives a data-bound UI component. InitAll creates a CDataCoroutinue once and calls the subclass
 * Init. Reload subscribes ChangeValueCB to CDataManager for each configured callback, and
 * ReleaseAll or DeleteAll unsubscribe it and restore the initial m_WaitForSetUp. Data comes in
 * through UpdateData, which stores the dictionary so RefreshData and data-change callbacks can
 * rerun GetData with it. GetData runs the configured steps through the coroutine and hands the
 * results to the overridable DataCB, either as a single result or as an array when the steps are
 * split into several groups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;

/// <summary>
/// UI组件类
/// </summary>

public class CComponentBase : CObjectBase
{
    public int m_Index;
    /// <summary>
    /// Created in InitAll only if still null, then reused for every GetData run.
    /// </summary>
    protected CDataCoroutinue m_DataCoroutinue;
    public CUIOrder[] m_OrderStep;
    public CCallBackOrder[] m_CallBack;
    /// <summary>
    /// Passed together with m_Index to every coroutine start in GetData.
    /// </summary>
    public string m_ContrastVal = string.Empty;

    /// <summary>
    /// Holds the last dictionary given to UpdateData; RefreshData and ChangeValueCB reuse it, so
    /// before any UpdateData they pass null.
    /// </summary>
    protected Dictionary<string, object> m_Result;

    /// <summary>
    /// 是否需要被赋值
    /// </summary>
    public bool m_WaitForSetUp;
    /// <summary>
    /// Snapshot of m_WaitForSetUp taken in InitAll and written back in ReleaseAll and DeleteAll, so
    /// a reused component starts blocked again if it was set up that way.
    /// </summary>
    private bool m_CacheWaitForSetUp;

    /// <summary>
    /// Has one slot per group in a multi-group run; DataListCB fills the slots in the order results
    /// arrive.
    /// </summary>
    private object[] m_CallDatas;
    private int m_DataIndex;

    protected string m_Name;

    public override void InitAll()
    {
        // m_Inited comes from the base class, and once it is set, repeated calls do nothing.
        if(m_Inited)
        {
            return;
        }
        base.InitAll();

        if (m_DataCoroutinue == null)
        {
            m_DataCoroutinue = new CDataCoroutinue();
        }
        m_CacheWaitForSetUp = m_WaitForSetUp;
        Init();
    }

    /// <summary>
    /// Every subclass is expected to override this; the default only logs an error.
    /// </summary>
    protected virtual void Init()
    {
        Utility.LogError("------------- 子类必须重写 Init方法  ");
    }

    /// <summary>
    /// 界面Show后刷新
    /// </summary>
    public override void Reload()
    {
        base.Reload();
        AddCallBackFun();
    }

    public override void ReleaseAll()
    {
        m_WaitForSetUp = m_CacheWaitForSetUp;
        RemoveCallBackFun();
        base.ReleaseAll();
    }

    public void RefreshData()
    {
        GetData(m_Result);
    }

    public virtual void UpdateData(Dictionary<string, object> result)
    {
        m_Result = result;
        GetData(result);
    }

    /// <summary>
    /// 注册回调
    /// </summary>
    private void AddCallBackFun()
    {
        if (m_CallBack.Length > 0)
        {
            foreach (CCallBackOrder tCallBack in m_CallBack)
            {
                if (tCallBack.OrderName != CallBackOrder.None)
                {
                    // OrderAgr must hold at least two comma-separated parts, and only the first
                    // two are used, e.g. "a,b" registers under a and b.
                    string[] tAgrs = tCallBack.OrderAgr.Split(',');
                    CDataManager.Instance().AddCallBack(tAgrs[0], tAgrs[1], ChangeValueCB);
                }
            }
        }
    }

    private void RemoveCallBackFun()
    {
        if (m_CallBack.Length > 0)
        {
            foreach (CCallBackOrder tCallBack in m_CallBack)
            {
                if (tCallBack.OrderName != CallBackOrder.None)
                {
                    string[] tAgrs = tCallBack.OrderAgr.Split(',');
                    // Must split the same way as AddCallBackFun so the same pair and delegate are
                    // removed.
                    CDataManager.Instance().RemoveCallBack(tAgrs[0], tAgrs[1], ChangeValueCB);
                }
            }
        }
    }

    private void ChangeValueCB(object oldValue = null, object newValue = null)
    {
        // Ignores both values and refetches with the stored m_Result.
        GetData(m_Result);
    }

    /// <summary>
    /// 执行删除大流程
    /// </summary>
    public override void DeleteAll()
    {
        m_WaitForSetUp = m_CacheWaitForSetUp;
        RemoveCallBackFun();
        Destroy();
        base.DeleteAll();
    }

    /// <summary>
    /// 由子类继承
    /// 执行删除小流程
    /// </summary>
    public virtual void Destroy()
    {

    }

    /// <summary>
    /// 由子类继承
    /// 数据获取完成后
    /// </summary>
    /// <param name="result"></param>
    protected virtual void DataCB(object result)
    {

    }

    /// <summary>
    /// End markers split the steps into groups. With two or more groups each group is started on
    /// its own and DataCB gets an array with one slot per group. Otherwise the one group (or the whole
    /// step list when it has no End) is started as one run.
    /// </summary>
    private void GetData(Dictionary<string, object> result)
    {
        if (m_OrderStep == null ||
            m_OrderStep.Length <= 0)
        {
            return;
        }

        // While this is true, no data is fetched at all, even on RefreshData or callbacks.
        if (m_WaitForSetUp)
        {
            return;
        }

        List<CUIOrder[]> tList = new List<CUIOrder[]>();
        List<CUIOrder> tOrderList = new List<CUIOrder>();

        // Example: [A, B, End, C, End] gives the groups [A,B] and [C]; steps after the last End
        // are put in no group.
        foreach (CUIOrder tOrder in m_OrderStep)
        {
            if (tOrder.OrderName != UIDataOrder.End)
            {
                tOrderList.Add(tOrder);
            }
            else
            {
                tList.Add(tOrderList.ToArray());
                tOrderList = new List<CUIOrder>();
            }
        }


        if (tList.Count > 1)
        {
            // Reset before starting, so each group result lands in the next slot counting from
            // zero.
            m_DataIndex = 0;
            m_CallDatas = new object[tList.Count];
            foreach (CUIOrder[] tArry in tList)
            {
                m_DataCoroutinue.Start(result, tArry, DataListCB, m_Index, m_ContrastVal);
            }

            // Called right after all starts return, with whatever slots DataListCB has filled by
            // then.
            DataCB(m_CallDatas);
        }
        else if (m_OrderStep.Length > 0)
        {
            // A single End yields its one group; with no End the whole step list runs.
            m_DataCoroutinue.Start(result, tList.Count == 1 ? tList[0] : m_OrderStep, SingleDataCB, m_Index, m_ContrastVal);
        }

    }

    private void DataListCB(object result)
    {
        m_CallDatas[m_DataIndex] = result;
        m_DataIndex++;
    }

    private void SingleDataCB(object result)
    {
        DataCB(result);
    }


    public void SetName(string name)
    {
        m_Name = name;
    }
}
