/*
 * Shows an array of rows by reusing a pool of CListItem copies. Init puts the template m_Item into
 * the pool, so the template itself shows row 0. DataCB clones the template for any missing rows,
 * hands each row dictionary to its item and hides items past the end of the array. Destroy deletes
 * every clone but leaves the template.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;



public class CList : CComponentBase
{
    public CListItem m_Item;
    private List<CListItem> m_ItemList;

    public CList()
    {
    }

    protected override void DataCB(object result)
    {
        if (result != null)
        {
            // The data must be an object[] whose elements are Dictionary<string, object>. A null
            // result changes nothing.
            object[] list = (object[])result;
            
            if (m_ItemList.Count < list.Length)
            {
                // Example: a pool of 1 and 3 rows creates 2 clones, each parented under this list.
                int count = list.Length - m_ItemList.Count;
                for (int i = 0; i < count;++i )
                {
                    CListItem item = GameObject.Instantiate(m_Item);
                    item.InitAll();
                    item.m_MyTran.SetParent(this.m_MyTran);
                    m_ItemList.Add(item);
                }
            }
            Dictionary<string, object> table;
            int j = 0;
            for (; j < list.Length; ++j )
            {
                table = (Dictionary<string, object>)list[j];
                CListItem item = m_ItemList[j];
                item.m_Index = j;
                item.UpdateListData(table);
                item.SetAllActive(item.m_MyTran, true);
            }
            // Surplus items are hidden rather than destroyed, so a later, longer array reuses
            // them.
            for(;j<m_ItemList.Count;++j)
            {
                CListItem item = m_ItemList[j];
                item.SetAllActive(item.m_MyTran, false);
            }
        }      
    }

    protected override void Init()
    {
        if(m_ItemList==null)
        {
            m_ItemList = new List<CListItem>();
            m_ItemList.Add(m_Item);
            m_Item.InitAll();
        }
    }

    public override void Destroy()
    {
        foreach(CListItem item in m_ItemList)
        {
            if (item!=m_Item)
            {
                item.DeleteAll();
            }
        }
    }

}
