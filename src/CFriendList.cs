/*
 * Builds and pages the item rows for both the friend list and the application list, chosen by
 * m_Type. Friends are paged by the server: each page request goes through NetFriend, and
 * SetFriendLst is called with the reply. Applications are held locally in m_ApplyFriends and
 * sliced into pages of g_PageCount rows. Rows are created under g_Content, tracked in m_Items, and
 * released through CDialogBase before each rebuild. m_SelectedFriendId keeps the highlight across
 * friend page refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CFriendList : MonoBehaviour
{
    public GameObject g_Content;
    public GameObject g_PageNext;
    public GameObject g_PageEx;

    /// <summary>
    /// Rows per application page. It is a float, so the page arithmetic below runs in floating
    /// point.
    /// </summary>
    public float g_PageCount = 5;
    private int m_Type = 1;//1:friend, 2:applyFriend

    private List<CFriendItem> m_Items;
    private int m_TotalCount;
    private int m_CurPage;
    /// <summary>
    /// -1 means no friend is highlighted yet. It is set only by RefreshSel.
    /// </summary>
    private int m_SelectedFriendId = -1;

    private List<ApplyFriendData> m_ApplyFriends;

    public void InitAll(int type)
    {
        this.m_Type = type;
        this.m_TotalCount = -1;
        this.m_CurPage = -1;
        if (m_Items == null)
        {
            m_Items = new List<CFriendItem>();
        }
    }

    public void DeleteAll()
    {
        if (m_Items == null)
        {
            return;
        }
        CFriendItem item;
        // Iterating backwards lets RemoveAt run inside the loop without skipping elements.
        for(int i = m_Items.Count - 1; i >= 0; i--)
        {
            item = m_Items[i];
            m_Items.RemoveAt(i);
            if(item != null)
            {
                CDialogBase.ReleaseDialog<CFriendItem>(item.m_MyObj);
            }
        }
    }

    public void RefreshChatTag(int id)
    {
        CFriendItem item;
        for(int i = 0; i < m_Items.Count; i++)
        {
            item = m_Items[i];
            if (item != null && item.g_Data != null && item.g_Data.g_ID == id)
            {
                item.RefreshTag();
                break;
            }
        }
    }

    public void RefreshSel(int id)
    {
        CFriendItem item;
        for (int i = 0; i < m_Items.Count; i++)
        {
            item = m_Items[i];
            if (item != null && item.g_Data != null)
            {
                if (item.g_Data.g_ID == id)
                {
                    item.SetSelected(true);
                    m_SelectedFriendId = id;
                }
                else
                {
                    item.SetSelected(false);
                }
            }
        }
    }

    //排序：状态值高优先，同状态消息数多优先
    public int Compare(FriendData data1, FriendData data2)
    {
        // Higher g_State sorts first. With equal states, more unread messages sort first. For
        // example, states 2 and 1 give -1, so the state-2 friend leads; equal states with 3 and 1
        // messages also give -1.
        if(data1.g_State == data2.g_State)
        {
            if (data1.g_MsgNum > data2.g_MsgNum)
            {
                return -1;
            }
            return data1.g_MsgNum < data2.g_MsgNum ? 1 : 0;
        }
        else if(data1.g_State < data2.g_State)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    public void SetApplyLst(int curPage, List<ApplyFriendData> lst, bool refresh =false)
    {
        m_ApplyFriends = lst;
        // Holds the last valid page index, not a count. For example, 12 applications with 5 per
        // page give ceil(2.4) − 1 = 2. An empty list gives −1, so no page passes the range check.
        m_TotalCount = (int)Mathf.Ceil((float)lst.Count / g_PageCount) - 1;
        // Without refresh, asking for the page already shown does nothing. An out-of-range page
        // keeps the current rows and m_CurPage.
        if (refresh || m_CurPage != curPage)
        {
            if (curPage <= m_TotalCount && curPage >= 0)
            {
                m_CurPage = curPage;
                this.DeleteAll();
                ApplyFriendData data;
                // Page 1 with 5 per page covers indexes 5 to 9. The i < lst.Count check trims the
                // last partial page.
                for (int i = (int)(m_CurPage * g_PageCount); i < (int)((m_CurPage+1) * g_PageCount); i++)
                {
                    if (i < lst.Count)
                    {
                        CFriendItem item = this.CreateItem();
                        data = lst[i];
                        item.SetApplyData(data);
                    }

                }
            }
        }      
    }

    
    public void SetFriendLst(int curPage, int totalCount, List<FriendData> lst)
    {
        // Unlike applications, the friend list always rebuilds. The server sends one page, which
        // is sorted locally with Compare before display.
        this.DeleteAll();
        this.m_CurPage = curPage;
        this.m_TotalCount = totalCount;
        lst.Sort(Compare);
        FriendData data;
        for (int i = 0; i < lst.Count; i++)
        {
            CFriendItem item = this.CreateItem();
            data = lst[i];
            item.SetFriendData(data);
            item.SetSelected(data.g_ID == m_SelectedFriendId);
        }
    }

    public void SelectFirst()
    {
        // Returns early on an empty list, so m_Items[0] is never read when there are no rows.
        if (m_Items.Count <= 0)
        {
            return;
        }
        CFriendItem item = m_Items[0];
        RefreshSel(item.g_Data.g_ID);
    }

    public void DelItemById(int id)
    {
        CFriendItem item;
        for(int i = 0; i < m_Items.Count; i++)
        {
            item = m_Items[i];
            if (item != null && item.g_Data != null && item.g_Data.g_ID == id)
            {
                // The matching application is also dropped from m_ApplyFriends, so a later local
                // re-slice does not bring the row back.
                if (null != m_ApplyFriends)
                {
                    for (int j = 0, jn = m_ApplyFriends.Count; j < jn; j++)
                    {
                        ApplyFriendData data = m_ApplyFriends[j];
                        if (data != null && data.g_ID == id)
                        {
                            m_ApplyFriends.RemoveAt(j);
                            break;
                        }
                    }
                }
                m_Items.RemoveAt(i);
                CDialogBase.ReleaseDialog<CFriendItem>(item.m_MyObj);
                item = null;
                break;
            }
        }
        // When the page became empty the previous page is requested. Otherwise the current page is
        // rebuilt or re-fetched, which pulls a row up from later pages.
        if (m_Items.Count < 1)
        {
            this.PageEx();
        }
        else
        {
            RefreshCurPage();
        }

        // Once no applications remain, the application hint is cleared on the server.
        if (m_ApplyFriends != null && m_ApplyFriends.Count == 0)
        {
            NetPlayer.C2S_DelHint(GeTipsRedType.Gt_FriendAdd);
        }
    }

    private void RefreshCurPage()
    {
        if (m_Type == 1)
        {
            NetFriend.C2S_GetFriend(m_CurPage);
        }
        else
        {
            this.SetApplyLst(m_CurPage, m_ApplyFriends, true);
        }
        
    }

    /// <summary>
    /// Friends page through server requests. Applications page through a local re-slice, which does
    /// nothing past the last page.
    /// </summary>
    public void PageNext()
    {
        if(m_Type == 1)
        {
            if (m_TotalCount > m_CurPage * 5)
            {
                NetFriend.C2S_GetFriend(m_CurPage + 1);
            }
        }
        else
        {
            this.SetApplyLst(m_CurPage + 1, m_ApplyFriends, false);
        }  
    }

    public void PageEx()
    {
        if(m_Type == 1)
        {
            if (m_CurPage > 1)
            {
                NetFriend.C2S_GetFriend(m_CurPage - 1);
            }
        }
        else
        {
            this.SetApplyLst(m_CurPage - 1, m_ApplyFriends, false);
        }       
    }

    /// <summary>
    /// Every row is created under g_Content and tracked in m_Items, so DeleteAll can release it.
    /// </summary>
    private CFriendItem CreateItem()
    {
        CFriendItem item = CDialogBase.CreateDialog<CFriendItem>(g_Content, "Friend/FriendItem");
        m_Items.Add(item);
        return item;
    }
}
