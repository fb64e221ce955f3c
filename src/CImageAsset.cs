/*
 * Shows a sprite, chosen by name from a UGUISpriteAsset's list, on the m_Img Image and makes its
 * object visible. Start applies a name set in the inspector, the UpdateImage overloads change the
 * name and optionally the atlas, and Clear empties and hides the Image.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class CImageAsset : MonoBehaviour
{

    public UGUISpriteAsset m_SpriteAsset;
    public Image m_Img;
    public string m_ImageName;

    // Use this for initialization
    void Start()
    {
        if (m_ImageName != null && m_ImageName.Length > 0)
        {
            UpdateImage(m_ImageName);
        }
    }

    /// <summary>
    /// Stores the name and atlas before the lookup, so they change even when no sprite is found. A
    /// missing name leaves the current sprite and visibility as they were.
    /// </summary>
    public void UpdateImage(UGUISpriteAsset spritAsset,string imgName)
    {
        m_ImageName = imgName;
        m_SpriteAsset = spritAsset;
        if (m_SpriteAsset.listSpriteAssetInfor == null)
        {
            Utility.Log("------------------------------   没有设置图集");
            return;
        }
        // The whole list is scanned, so with repeated names the last match wins, unless a match
        // with a null sprite ends the search first.
        foreach (SpriteAssetInfor s in m_SpriteAsset.listSpriteAssetInfor)
        {
            if (s.name == m_ImageName)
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

    public void UpdateImage(string name)
    {
        m_ImageName = name;
        if (m_SpriteAsset.listSpriteAssetInfor == null)
        {
            Utility.Log("------------------------------   没有设置图集");
            return;
        }
        foreach (SpriteAssetInfor s in m_SpriteAsset.listSpriteAssetInfor)
        {
            if (s.name == m_ImageName)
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
        if (m_Img != null && m_Img.sprite != null)
        {
            m_Img.sprite = null;
        }
        // This line runs outside the null check, so Clear needs m_Img assigned.
        m_Img.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (m_Img != null && m_Img.sprite != null)
        {
            m_Img.sprite = null;
        }
    }
}
