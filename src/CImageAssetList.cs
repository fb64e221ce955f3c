/*
 * Shows one entry from a list of atlas-and-name pairs on m_Img, chosen by index. Start shows entry
 * m_DefaultImageIdex unless it is negative. CImage and CTab drive UpdateImage afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CImageAssetList : MonoBehaviour
{

    [Serializable]
    public class AssetInfo
    {
        public UGUISpriteAsset m_SpriteAsset;
        public string m_ImageName;
    }

    public List<AssetInfo> m_AssetInfoList;
    public Image m_Img;
    public int m_DefaultImageIdex;

    // Use this for initialization
    void Start()
    {
        if (m_DefaultImageIdex > -1
            && m_AssetInfoList != null && m_AssetInfoList.Count > 0)
        {
            UpdateImage(m_DefaultImageIdex);
        }
    }

    public void UpdateImage(int index)
    {
        // An index at or past the end returns quietly, such as 3 with three entries. A negative
        // index passes this check, and the List indexer then throws.
        if (m_AssetInfoList == null || m_AssetInfoList.Count <= index)
        {
            return;
        }
        AssetInfo info = m_AssetInfoList[index];
        // An entry named "null" stands for no picture: the sprite is dropped and the object
        // hidden.
        if(info.m_ImageName == "null")
        {
            m_Img.sprite = null;
            m_Img.gameObject.SetActive(false);
            return;
        }
        if (info.m_SpriteAsset.listSpriteAssetInfor == null)
        {
            Utility.Log("------------------------------   没有设置图集");
            return;
        }
        // As in CImageAsset, a name with no match leaves the current sprite on show.
        foreach (SpriteAssetInfor s in info.m_SpriteAsset.listSpriteAssetInfor)
        {
            if (s.name == info.m_ImageName)
            {
                if (s.sprite == null)
                {
                    return;
                }
                m_Img.gameObject.SetActive(true);
                m_Img.sprite = s.sprite;
            }
        }
    }

    public void Clear()
    {
        if (m_Img.sprite != null)
        {
            m_Img.sprite = null;
        }
        m_Img.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (m_Img.sprite != null)
        {
            m_Img.sprite = null;
        }
    }
}
