/*
 * Keeps open dialogs in a stack of groups. Each group holds the dialogs of one layer, and the
 * group's index is stored on each of its dialogs as DLG_IDX. ShowDlg creates a dialog under one of
 * three UI roots and passes it to AddDlg. Before the dialog is pushed, AddDlg may remove lower
 * groups or hide the current top group, depending on per-dialog flags looked up lazily from
 * CDlgTag. Every removal path goes through DelDlgIdx, which renumbers the DLG_IDX of the groups
 * above the removed one. DelDlg and DelTop then re-show the group that becomes the top.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;


/// <summary>
/// The xLua attribute makes this class callable from Lua scripts.
/// </summary>
[LuaCallCSharp(XLua.GenFlag.No)]
public class DialogManager
{
    /// <summary> 
    /// 对话框层级和数据
    /// </summary>
    private List<List<CDialogBase>> m_AllDlgs = new List<List<CDialogBase>>();

    /// <summary>
    /// Created lazily by Instance. Destroy sets it back to null, so the next Instance call builds a
    /// fresh manager.
    /// </summary>
    public static DialogManager _instance = null;

    public GameObject m_BottomUI;
    public GameObject m_MiddleUI;
    public GameObject m_TopUI;
    /// <summary>
    /// Created by InitDlgTag on first need. GetParent reads it without initialising it, so it
    /// relies on ShowDlg calling InitDlgTag first.
    /// </summary>
    private CDlgTag m_DlgTag = null;

    public DialogManager()
    {

    }

    public static DialogManager Instance()
    {
        if (_instance == null)
        {
            _instance = new DialogManager();
        }

        return _instance;
    }

    public static void Destroy()
    {
        if (_instance != null)
        {
            _instance.Release();
            _instance = null;
        }
    }

    /// <summary>
    /// A value of -1 on m_Layer, m_DelOther or m_HideOther means "not set yet". Only those fields
    /// are filled from the tag table; values set beforehand are kept.
    /// </summary>
    void CheckDlg(CDialogBase dlg)
    {
        if (dlg == null) return;

        //层级
        if (dlg.m_Layer == -1)
        {
            InitDlgTag();
            dlg.m_Layer = m_DlgTag.GetTag( dlg.m_DlgId);
        }

        //删除其它对话框
        if (dlg.m_DelOther == -1)
        {
            InitDlgTag();
            dlg.m_DelOther = m_DlgTag.GetExc(dlg.m_DlgId);
        }

        //隐藏其它对话框
        if (dlg.m_HideOther == -1)
        {
            InitDlgTag();
            dlg.m_HideOther = m_DlgTag.GetTop(dlg.m_DlgId);
        }
    }

    void InitDlgTag()
    {
        if (m_DlgTag == null)
        {
            m_DlgTag = new CDlgTag();
            m_DlgTag.InitDlgData();
        }
    }

    /// <summary>
    /// Before pushing, the loop marks empty or null groups for removal. If m_DelOther is 1, it also
    /// marks the first group whose layer matches dlg, together with every group above it. For
    /// example, with group layers [1,2,3] and a new layer-2 dialog that has m_DelOther 1, groups 1
    /// and 2 are closed, leaving [1].
    /// </summary>
    public void AddDlg(CDialogBase dlg)
    {
        CheckDlg(dlg);

        List<int> delIdxList = new List<int>();
        List<CDialogBase> dlgs;
        CDialogBase firstDlg;
        bool hasDelList = false;

        for (int i = 0; i < m_AllDlgs.Count; i++)
        {
            if (hasDelList)
            {
                delIdxList.Add(i);
            }
            else
            {
                dlgs = m_AllDlgs[i];

                if (dlgs != null && dlgs.Count > 0)
                {
                    firstDlg = dlgs[0];
                    if (dlg.m_Layer == firstDlg.m_Layer && 1 == dlg.m_DelOther)
                    {
                         hasDelList = true;
                        delIdxList.Add(i);
                    }
                }
                else
                {
                    delIdxList.Add(i);
                }
            }
        }

        // Deleting from the highest index down keeps the lower indexes in delIdxList valid while
        // DelDlgIdx shifts the list.
        for (int k = delIdxList.Count - 1; k >= 0; k--) DelDlgIdx(delIdxList[k]);

        int topIdx = m_AllDlgs.Count - 1;
        if(topIdx < 0) topIdx = 0;

        if (m_AllDlgs.Count > 0)
        {
            dlgs = m_AllDlgs[topIdx];

            // A dialog with the same layer as the top group joins that group instead of opening a
            // new one, so both share one DLG_IDX.
            if (dlgs != null && dlgs.Count > 0 && dlgs[0].m_Layer == dlg.m_Layer)
            {
                dlg.DLG_IDX = topIdx;
                dlgs.Add(dlg);
            }
            else
            {
                // Only the group directly below the new one is hidden. Groups further down keep
                // their current visibility.
                if(dlgs != null && 1 == dlg.m_HideOther)
                {
                    foreach( CDialogBase dlgInstance in dlgs)
                    {
                        dlgInstance.SetActive(false);
                    }
                }

                dlgs = new List<CDialogBase>();
                dlgs.Add(dlg);
                m_AllDlgs.Add(dlgs);
                dlg.DLG_IDX = m_AllDlgs.Count - 1;
            }
        }
        else
        {
            dlgs = new List<CDialogBase>();
            dlgs.Add(dlg);
            m_AllDlgs.Add(dlgs);
            dlg.DLG_IDX = 0;
        }
    }


    /// <summary>
    /// Uses the stored DLG_IDX rather than searching, so the index must be current. DelDlgIdx keeps
    /// it current after every removal.
    /// </summary>
    public void DelDlg(CDialogBase delDlg)
    {
        if (delDlg == null) return;

        int dlgIdx = delDlg.DLG_IDX;
        if (delDlg.DLG_IDX >= m_AllDlgs.Count)
        {
            return;
        }

        List<CDialogBase> dlgs = m_AllDlgs[delDlg.DLG_IDX];
        dlgs.Remove(delDlg);
        delDlg.CloseDlg();

        if (dlgs.Count <= 0)
        {
            DelDlgIdx(dlgIdx);

            //右边的窗口全部被删了
            if (dlgIdx == m_AllDlgs.Count)
            {
                dlgIdx = dlgIdx - 1;

                if (dlgIdx >= 0)
                {
                    dlgs = m_AllDlgs[dlgIdx];

                    if (m_AllDlgs == null)
                        return;

                    foreach (CDialogBase dlgInstance in dlgs)
                    {
                        if (!dlgInstance.m_MyObj.activeSelf)
                        {
                            dlgInstance.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Indexes at or past Count are ignored. The group is detached before its dialogs are closed.
    /// </summary>
    public void DelDlgIdx(int dlgIdx)
    {
        if (dlgIdx >= m_AllDlgs.Count)
        {
            return;
        }

        List<CDialogBase> dlgs = m_AllDlgs[dlgIdx];
        m_AllDlgs.RemoveAt(dlgIdx);

        for (int i = dlgs.Count - 1; i > -1; --i)
        {
            CDialogBase dlg = dlgs[i];
            if (dlg != null)
            {
                dlgs.Remove(dlg);
                dlg.CloseDlg();
            }
        }
        dlgs.Clear();
        dlgs = null;

        // Groups above the removed one slide down by one. For example, removing index 1 of four
        // groups moves the old groups 2 and 3 to indexes 1 and 2, and their DLG_IDX values are
        // rewritten to match.
        for (int j = dlgIdx; j < m_AllDlgs.Count; j++)
        {
            dlgs = m_AllDlgs[j];
            foreach (CDialogBase dlg in dlgs)
            {
                dlg.DLG_IDX = j;
            }
        }
    }

    /// <summary>
    /// 删除最上一层对话框
    /// </summary>
    public void DelTop()
    {
        // Re-shows only the dialogs that are inactive in the new top group, undoing a hide done by
        // AddDlg's m_HideOther.
        if (m_AllDlgs.Count <= 0) return;

        DelDlgIdx(m_AllDlgs.Count - 1);

        if (m_AllDlgs.Count <= 0) return;

        List<CDialogBase> dlgs = m_AllDlgs[m_AllDlgs.Count - 1];

        foreach (CDialogBase dlgInstance in dlgs)
        {
            if (!dlgInstance.m_MyObj.activeSelf)
            {
                dlgInstance.SetActive(true); 
            }
        }
    }

    //删除所有对话框
    public void DelAllDlg()
    {
        List<CDialogBase> dlgs;
        CDialogBase dlg;

        // Closes dialogs from the top group down and from the last dialog in each group to the
        // first. Closing does not run DelDlgIdx, so no renumbering happens before the final Clear.
        for (int i = m_AllDlgs.Count - 1; i > -1; --i)
        {
            dlgs = m_AllDlgs[i];

            if(dlgs != null)
            {
                for (int j = dlgs.Count - 1; j > -1; --j)
                {
                    dlg = dlgs[j];
                    if (dlg != null)
                    {
                        dlgs.Remove(dlg);
                        dlg.CloseDlg();
                    }
                }
                dlgs.Clear();
            }
        }

        dlgs = null;
        dlg = null;

        m_AllDlgs.Clear();
    }

    /// <summary>
    /// Scans from the bottom and re-activates only the first layer-1 dialog it finds, then stops.
    /// </summary>
    public void CheckMainDlg()
    {
        List<CDialogBase> dlgs;
        for (int i = 0; i < m_AllDlgs.Count; ++i)
        {
            dlgs = m_AllDlgs[i];

            if(dlgs != null)
            {
                foreach(CDialogBase dlg in dlgs)
                {
                    if(dlg != null && dlg.m_Layer == 1)//main layer
                    {
                        if (!dlg.m_MyObj.activeSelf)
                        {
                            dlg.SetActive(true);
                        }

                        return;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Closes every dialog and discards the tag data. A later InitDlgTag call builds it again.
    /// </summary>
    public void Release()
    {
        DelAllDlg();
        if (m_DlgTag != null)
        {
            m_DlgTag.OnDestroy();
        }
        m_DlgTag = null;
    }

    //--------------------上面都是内部方法---------------------
    GameObject GetParent(int dlgId)
    {
        GameObject parent ;
        // Parent types 1, 2 and 3 select the bottom, middle and top roots. Any other value falls
        // back to the middle root.
        int tag = m_DlgTag.GetParentType(dlgId);

        if (tag == 1)//bottom ui
        {
            parent = m_BottomUI;
        }
        else if (tag == 2)//popup ui
        {
            parent = m_MiddleUI;
        }
        else if (tag == 3)//top ui
        {
            parent = m_TopUI;
        }
        else
        {
            parent = m_MiddleUI;
        }

        return parent;
    }

    /// <summary>
    /// 显示对话框（不存在会创建，存在则只是显示）
    /// </summary>
    public CDialogBase ShowDlg(int dlgId, string[] tabIndexs)
    {
        CDialogBase dlg;

        // When a dialog with this id is already open in any group, it is re-activated in place and
        // its position in the stack does not change.
        if (TryGetDlg(dlgId, out dlg))//已经存在，直接显示即可
        {
            if (!dlg.m_MyObj.activeSelf)
            {
                dlg.SetActive(true);
            }
        }
        else
        {
            InitDlgTag();

            GameObject parent = GetParent(dlgId);
            string url = m_DlgTag.GetUrl(dlgId);
            // The new dialog goes through AddDlg, so its layer and delete/hide flags take effect
            // when it is created, not when it is re-shown later.
            CDialog newDlg = CDialogBase.CreateDialog<CDialog>(parent, url);
            newDlg.m_DlgId = dlgId;
            AddDlg(newDlg);
            dlg = newDlg;
        }

        ((CDialog)dlg).ChangeTab(tabIndexs);

        return dlg;
    }

    /// <summary>
    /// 隐藏对话框
    /// </summary>
    public void CloseDlg(int dlgId)
    {
        CDialogBase dlg;

        // Goes through DelDlg, which takes the dialog out of its group and calls its CloseDlg. An
        // id that is not open is ignored.
        if (TryGetDlg(dlgId, out dlg))
        {
            DelDlg(dlg);
        }
    }

    /// <summary>
    /// 显示或者关闭对话框
    /// </summary>
    public void ShowOrCloseDlg(int dlgId, string[] tabIndexs)
    {
        CDialogBase dlg;

        if (TryGetDlg(dlgId, out dlg))//window exists
        {
            // Acts as a toggle: an active dialog is removed from the stack, and an inactive one is
            // re-activated in place without passing through AddDlg again.
            if (dlg.m_MyObj.activeSelf)
            {
                CloseDlg(dlgId);
            }
            else
            {
                dlg.SetActive(true);

                ((CDialog)dlg).ChangeTab(tabIndexs);
            }
        }
        else
        {
            ShowDlg(dlgId, tabIndexs);
        }
    }

    /// <summary>
    /// Returns the first active match, searching from the bottom group upward. An inactive dialog
    /// with the same id is skipped.
    /// </summary>
    public bool TryGetShowingDlg(int dlgId, out CDialogBase dlg)
    {
        List<CDialogBase> dlgs;
        for (int i = 0; i < m_AllDlgs.Count; ++i)
        {
            dlgs = m_AllDlgs[i];

            if (dlgs != null)
            {
                foreach (CDialogBase d in dlgs)
                {
                    if (d != null && d.m_DlgId == dlgId && d.m_MyObj.activeSelf)
                    {
                        dlg = d;
                        return true;
                    }
                }
            }
        }

        dlg = null;
        return false;
    }

    /// <summary>
    /// Returns the first match whether it is active or not. ShowDlg depends on this to avoid
    /// creating a duplicate of a hidden dialog.
    /// </summary>
    public bool TryGetDlg(int dlgId, out CDialogBase dlg)
    {
        List<CDialogBase> dlgs;
        for (int i = 0; i < m_AllDlgs.Count; ++i)
        {
            dlgs = m_AllDlgs[i];

            if (dlgs != null)
            {
                foreach (CDialogBase d in dlgs)
                {
                    if (d != null && d.m_DlgId == dlgId)
                    {
                        dlg = d;
                        return true;
                    }
                }
            }
        }

        dlg = null;
        return false;
    }

    /// <summary>
    /// With exceptMain true, layer-1 dialogs are left untouched. SetActive is called only on
    /// dialogs whose state differs from visible.
    /// </summary>
    public void SetAllDlgActive(bool visible, bool exceptMain = true)
    {
        List<CDialogBase> dlgs;
        for (int i = 0; i < m_AllDlgs.Count; ++i)
        {
            dlgs = m_AllDlgs[i];

            if (dlgs != null)
            {
                foreach (CDialogBase d in dlgs)
                {
                    if (d != null)
                    {
                        if (!exceptMain || d.m_Layer != 1)
                        {
                            if (d.m_MyObj.activeSelf != visible)
                            {
                                d.SetActive(visible);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both lookups create the tag table on first use, so they work before any dialog has been
    /// shown.
    /// </summary>
    public string GetUITabName(int dlgId)
    {
        InitDlgTag();
        return m_DlgTag.GetUiTab(dlgId);
    }
    public string GetUIRequire(int dlgId)
    {
        InitDlgTag();
        return m_DlgTag.GetRequireUrl(dlgId);
    }
}
