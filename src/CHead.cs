/*
 * Player head display used in list rows and search results. InitAll fills the portrait, VIP badge,
 * name and id, skipping any field that is not assigned, then rebuilds one CPlayerOilItem child per
 * g_OilLv entry under g_Content. DeleteAll releases those children, and SetSelected marks the head
 * by scaling the portrait.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CHead:MonoBehaviour
{
    public CImageAsset g_Head;
    public CImageAsset g_Vip;
    public Text g_Name;
    public GameObject g_Content;
    public Text g_Id;

    private List<CPlayerOilItem> m_Items;

    public void InitAll(FriendBaseData data)
    {
        if (g_Head != null)
        {
            g_Head.UpdateImage(data.g_Head);
        }
        if (g_Vip != null)
        {
            // A VIP level of 0 or less hides the badge. A level of 3, for example, loads "vip_3".
            if (data.g_Vip > 0)
            {
                g_Vip.UpdateImage("vip_" + data.g_Vip);
                g_Vip.m_Img.gameObject.SetActive(true);
            }
            else
            {
                g_Vip.m_Img.gameObject.SetActive(false);
            }
        }
        if (g_Name != null)
        {
            g_Name.text = data.g_Name;
        }
        if(g_Id != null)
        {
            g_Id.text = "" + data.g_ID;
        }

        if(m_Items == null)
        {
            m_Items = new List<CPlayerOilItem>();
        }
        // Old grade items are released before new ones are created, so re-initialising the head
        // does not pile up children.
        DeleteAll();
        if(data.g_OilLv.Count > 0)
        {
            for(int i = 0; i < data.g_OilLv.Count; i++)
            {
                CreateOilItem(data.g_OilLv[i]);
            }
        }
    }
    
    public void SetSelected(bool sel)
    {
        // Selected portraits are drawn at 1.3× scale and unselected ones at 1×.
        g_Head.m_Img.gameObject.transform.localScale = sel? new Vector3()
        {
            x = 1.3f,
            y = 1.3f,
            z = 1.3f
        }:new Vector3()
        {
            x = 1f,
            y = 1f,
            z = 1f
        };
    }

    public void DeleteAll()
    {
        if (m_Items != null)
        {
            CPlayerOilItem item;
            for(int i = 0; i < m_Items.Count; i++)
            {
                item = m_Items[i];
                if (item != null)
                {
                    // After removing the item, i-- keeps the loop on the same index, which now
                    // holds the next element. Null entries are skipped and left for the Clear
                    // below.
                    m_Items.Remove(item);
                    i--;
                    CDialogBase.ReleaseDialog<CPlayerOilItem>(item.m_MyObj);
                    item = null;
                }
            }
            m_Items.Clear();
        }       
    }

    /// <summary>
    /// Grade items are created under g_Content and tracked in m_Items, so DeleteAll can release
    /// them.
    /// </summary>
    private void CreateOilItem(int grade)
    {
        CPlayerOilItem item = CDialogBase.CreateDialog<CPlayerOilItem>(g_Content, "Friend/PlayerOilItem");
        item.SetData(grade);
        m_Items.Add(item);
    }
}
