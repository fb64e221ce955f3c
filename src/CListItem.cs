/*
 * Binds one list row. Init collects the row's objects whose names start with "li_" and that carry
 * CText, CImage, CButton or CBar. UpdateListData hands the row's whole dictionary to each of them.
 * Destroy deletes those components and drops the map, so a later Init collects them again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CListItem : CComponentBase
{

    private Dictionary<GameObject, CComponentBase> m_Comps;
    protected override void Init()
    {
        // Collects only once, until Destroy sets m_Comps back to null.
        if(m_Comps!=null)
        {
            return;
        }
        m_Comps = new Dictionary<GameObject, CComponentBase>();
        // The scan includes this object itself and, with no argument, skips inactive children, so
        // anything inactive now is never bound.
        Transform[] allchildren = m_MyObj.GetComponentsInChildren<Transform>();
        foreach (Transform child in allchildren)
        {
            // A child may carry only one of the four types, because m_Comps.Add throws on a
            // repeated GameObject key.
            if (child.name.StartsWith("li_"))
            {
                CText text = child.GetComponent<CText>();
                if (text != null)
                {
                    text.SetName(child.name);
                    text.InitAll();
                    m_Comps.Add(child.gameObject, text);
                }
                CImage img = child.GetComponent<CImage>();
                if (img != null)
                {
                    img.SetName(child.name);
                    img.InitAll();
                    m_Comps.Add(child.gameObject, img);
                }
                CButton btn = child.GetComponent<CButton>();
                if (btn != null)
                {
                    btn.SetName(child.name);
                    btn.InitAll();
                    m_Comps.Add(child.gameObject, btn);
                }
                CBar bar = child.GetComponent<CBar>();
                if (bar != null)
                {
                    bar.SetName(child.name);
                    bar.InitAll();
                    m_Comps.Add(child.gameObject, bar);
                }
            }
        }
    }

    public void UpdateListData(Dictionary<string,object> result)
    {
        if(m_Comps!=null)
        {
            foreach(CComponentBase comp in m_Comps.Values)
            {
                comp.UpdateData(result);
            }
        }
    }

    public override void Destroy()
    {
        if (m_Comps != null)
        {
            foreach (CComponentBase comp in m_Comps.Values)
            {
                comp.DeleteAll();
            }
            m_Comps.Clear();
        }
        m_Comps = null;
        base.Destroy();
    }
}
