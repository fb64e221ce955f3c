/*
 * Shows a number string as a row of digit images. ShowPower takes one pooled image object per
 * character and creates it under this object through CGObjManager when the pool is short. It sets
 * each sprite from the m_Infos entry for that digit and hides pooled objects past the end of the
 * string. Destroy hands every pooled object back to CGObjManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

public class CEffectNum : CComponentBase
{

    /// <summary>
    /// Grows to fit the longest string shown and shrinks only in Destroy.
    /// </summary>
    private List<CObjectBase> m_ImgObjs = new List<CObjectBase>();
    public CEffectNum.AssetInfo[] m_Infos;
    public string m_ImageObjPath;

    public CEffectNum()
    {
    }

    protected override void Init()
    {

    }

    protected override void DataCB(object result)
    {
        ShowPower(result.ToString());
    }

    public override void Destroy()
    {
        // RemoveAt followed by i-- keeps the index at 0, so each pass releases the current first
        // entry until the list is empty.
        for (int i = 0; i < m_ImgObjs.Count;++i)
        {
            CObjectBase imgObj = m_ImgObjs[i];
            CGObjManager<CObjectBase>.Release(imgObj.m_MyObj);
            m_ImgObjs.RemoveAt(i);
            i--;
        }
        m_ImgObjs.Clear();
        base.Destroy();
    }

    public void ShowPower(string power)
    {
        int i = 0;
        CObjectBase imgObj;
        for (; i < power.Length; ++i)
        {
            if (m_ImgObjs.Count > i)
            {
                imgObj = m_ImgObjs[i];
            }else
            {
                imgObj = CGObjManager<CObjectBase>.CreateDialog(m_MyObj, m_ImageObjPath, "Dialog");
                m_ImgObjs.Add(imgObj);
            }
            // Subtracting 48, the code of '0', turns a digit character into its value: '7' (55)
            // gives 7. Any other character falls outside 0 to 9, and its object is left as it was.
            int val = System.Convert.ToInt32(power[i]) - 48;
            if (val >= 0 && val <= 9 )
            {
                // m_Infos is indexed by digit value and needs an entry for every digit that can
                // occur.
                imgObj.GetComponent<CImageAsset>().UpdateImage(m_Infos[val].m_SpriteAsset, m_Infos[val].m_ImageName);
                imgObj.m_MyObj.SetActive(true);
            }
        }
        // Example: after "1200", showing "95" hides pooled objects 2 and 3.
        for (; i < m_ImgObjs.Count; ++i)
        {
            imgObj = m_ImgObjs[i];
            imgObj.m_MyObj.SetActive(false);
        }
    }

    [Serializable]
    public class AssetInfo
    {
        public UGUISpriteAsset m_SpriteAsset;
        public string m_ImageName;
    }
}
