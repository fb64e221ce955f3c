/*
 * Swaps an Image's sprite to match pointer state by looking each state's named sprite up in its
 * atlas entry: entry 0 at start and on release, 1 on press, 2 on enter, 3 on exit. A state with no
 * entry, or whose name is not in the atlas, leaves the current sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CButtonAsset : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{

    public List<AssetInfo> m_AssetInfoList;

    public Image m_Img;

    // Use this for initialization
    void Start()
    {
        if (m_AssetInfoList != null && m_AssetInfoList.Count > 0)
        {
            UpdateImage(0);
        }
    }

    public void UpdateImage(int index)
    {
        // Unlike CBar there is no index cache, so each pointer event repeats the search.
        if (m_AssetInfoList == null || m_AssetInfoList.Count <= index)
            return;

        AssetInfo info = m_AssetInfoList[index];

        if (info.m_SpriteAsset.listSpriteAssetInfor == null)
        {
            Utility.Log("------------------------------   没有设置图集");
            return;
        }


        // Every entry with the matching name is applied, so the last match wins; a match with no
        // sprite stops the search.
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

    private void OnDestroy()
    {
        if (m_Img.sprite != null)
        {
            m_Img.sprite = null;
        }
    }

    //============================================ interface
    public void OnPointerDown(PointerEventData eventData)
    {
        UpdateImage(1);
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        UpdateImage(0);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UpdateImage(2);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UpdateImage(3);
    }

    [System.Serializable]
    public class AssetInfo
    {
        public UGUISpriteAsset m_SpriteAsset;
        public string m_ImageName;
    }
}
