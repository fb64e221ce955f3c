///------------------公共具体类---字典列表
using UnityEngine;
using System;
using System.Collections.Generic;

//对应UICommonDictionaryList.prefab
public class CDictionaryList : CComponentBase
{
    //列表 类型->item
    private Dictionary<int, CListItem> m_ItemList;

    /// <summary>
    /// Builds the type-to-item map only on the first call.
    /// </summary>
    protected override void Init()
    {
        if (null == m_ItemList)
        {
            m_ItemList = new Dictionary<int, CListItem>();

            Transform[] tAllChild = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform tTran in tAllChild)
            {
                if (tTran.name.StartsWith("CListItem_"))
                {
                    // 10 is the length of "CListItem_", so "CListItem_3" has length 11, giving
                    // tLen 1 and type 3; a non-numeric suffix makes int.Parse throw.
                    int tLen = tTran.name.Length - 10;
                    int tType = int.Parse(tTran.name.Substring(10, tLen));

                    CListItem tItem = tTran.GetComponent<CListItem>();

                    // Indexer assignment lets a later child with the same type replace an earlier
                    // one.
                    m_ItemList[tType] = tItem;
                }
            }
        }
    }

    /// <summary>
    /// 外层数据发生改变的时候，下一层跟着改变
    /// 由上一层callback
    /// </summary>
    /// <param name="result"></param>
    public void UpdateListData(Dictionary<string, object> result)
    {
        if (null != m_ItemList)
        {
            foreach (CComponentBase tItem in m_ItemList.Values)
            {
                // Each item stores the result and refetches its own data.
                tItem.UpdateData(result);
            }
        }
    }

    public override void Destroy()
    {
        foreach (CListItem tItem in m_ItemList.Values)
        {
            tItem.DeleteAll();
        }
    }
}
