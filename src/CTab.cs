/*
 * Tab button that shows whether it is the dialog's current tab and switches tabs when clicked.
 * CDialog calls ChangeTab with its current key to set the selected state, sprite and text colour.
 * OnMessage asks DialogManager to show dialog m_DlgId with this tab's split name, unless the tab
 * is already selected. Pointer down previews the selected look, and pointer up restores the look
 * for the real state.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Tab button; its name string holds the tab indices joined by '_', e.g. "2_1", and is matched
/// against the dialog's current key.
/// </summary>
public class CTab : CObjectBase, IPointerDownHandler, IPointerUpHandler
{

    [Serializable]
    public class CTabType
    {
        public TabType FunName;
        public string FunAgr;
    }

    public enum TabType
    {
        ColorTint,
        SpriteSwap
    }
  
    public string m_TabName;
    public int m_DlgId;
    public CTabType m_TabType;
    public int m_SelectedSpriteIndex;
    public int m_UnSelectedSpriteIndex;
    public Text m_Text;
    public Color m_SelColor;
    public Color m_UnSelColor;

    private CImageAssetList m_ImageList;
    private string[] m_TabData;
    private bool m_Selected;

    // Use this for initialization
    public override void InitAll()
    {
        base.InitAll();
        // "2_1" becomes {"2", "1"}, the array later passed to DialogManager.ShowDlg. m_TabName
        // must be set.
        m_TabData = m_TabName.Split('_');
        m_ImageList = GetComponent<CImageAssetList>();
        // The tab stays unselected until the first ChangeTab.
        m_Selected = false;
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
    }

    public void ChangeTab(string tab)
    {
        m_Selected = tab == m_TabName;
        // ChangeTab swaps sprites only for SpriteSwap tabs, while the pointer handlers swap them
        // whenever a CImageAssetList is present.
        if(m_TabType.FunName == TabType.SpriteSwap && m_ImageList != null)
        {
            if(m_Selected)
            {
                m_ImageList.UpdateImage(m_SelectedSpriteIndex);
            }else
            {
                m_ImageList.UpdateImage(m_UnSelectedSpriteIndex);
            }
        }
        if(m_Text != null)
        {
            m_Text.color = m_Selected ? m_SelColor : m_UnSelColor;
        }
    }

    public override void OnMessage(int msgid)
    {
        if(this.m_Selected)
        {
            return;
        }
        DialogManager.Instance().ShowDlg(m_DlgId, m_TabData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Unity's object truth test is also false for a destroyed component.
        if (m_ImageList)
        {
            m_ImageList.UpdateImage(m_SelectedSpriteIndex);
        }
        if (m_Text != null)
        {
            m_Text.color = m_SelColor;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (m_ImageList != null)
        {
            m_ImageList.UpdateImage(m_Selected ? m_SelectedSpriteIndex : m_UnSelectedSpriteIndex);
        }
        if (m_Text != null)
        {
            m_Text.color = m_Selected ? m_SelColor : m_UnSelColor;
        }
    }
}
