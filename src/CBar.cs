/*
 * Shows progress as a filled Image with optional "cur/all" text, and swaps the bar's sprite by
 * looking a named entry up in an atlas. DataCB picks the entry index, and UpdateImage caches that
 * index so repeated values skip the search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CBar : CComponentBase
{

    public List<AssetInfo> m_AssetInfoList;

    public Image m_Img;
    public Text m_Text;
    int m_ImgIndex=-1;

    protected override void Init()
    {
        m_ImgIndex=-1;
    }

    protected override void DataCB( object result )
    {
        object[] values = (object[])result;
        int curVal= (int)values[0];
        int allVal= (int)values[1];
        if ( m_Text != null )
        {
            m_Text.text = curVal+"/"+allVal;
        }
        // For example, 3 of 4 gives a fill of 0.75.
        float per = (float)curVal/allVal;
        m_Img.fillAmount = per;

        // Entry 1 is used for a full bar (current at or above total) and entry 0 otherwise; with a
        // single entry, entry 0 is used throughout.
        if(m_AssetInfoList.Count>1)
        {
            if (curVal < allVal)
            {
                UpdateImage(0);
            }
            else
            {
                UpdateImage(1);
            }
        }
        else
        {
            UpdateImage(0);
        }
    }

    public void UpdateImage(int index)
    {
        if (m_ImgIndex == index)
            return;

        // The index is recorded before the checks below, so an index that yields no sprite is not
        // retried until Init or Destroy resets it.
        m_ImgIndex= index;

        if (m_AssetInfoList == null || m_AssetInfoList.Count <= index)
            return;

        AssetInfo info = m_AssetInfoList[index];

        if (info.m_SpriteAsset.listSpriteAssetInfor == null)
        {
            Debug.Log("------------------------------   没有设置图集");
            return;
        }
        
        // There is no break, so every entry with the matching name is applied and the last one
        // wins.
        for (int i = 0; i < info.m_SpriteAsset.listSpriteAssetInfor.Count; i++)
        {
            SpriteAssetInfor spriteInfo = info.m_SpriteAsset.listSpriteAssetInfor[i];
            if (spriteInfo.name == info.m_ImageName)
            {
                if (spriteInfo.sprite == null)
                {
                    return;
                }

                m_Img.sprite = spriteInfo.sprite;
            }
        }
    }

    public override void Destroy()
    {
        m_ImgIndex = -1;
        base.Destroy();
    }

    [System.Serializable]
    public class AssetInfo
    {
        public UGUISpriteAsset m_SpriteAsset;
        public string m_ImageName;
    }
}
