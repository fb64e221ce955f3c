/*
 * Puts incoming data onto a sibling CImageAsset or CImageAssetList, with m_FunOrder choosing how
 * the value becomes a picture. SetPictureByResult treats the value as a sprite name. ChangePicture
 * maps it through a table written in FunAgr. DifferentAsset treats it as an index into the asset
 * list.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CImage : CComponentBase
{    
    [Serializable]
    public class CImageFunOrder
    {
        public ImageFunOrder FunName;
        public string FunAgr;
    }

    public enum ImageFunOrder
    {
        ChangePicture,
        SetPictureByResult,
        DifferentAsset
    }

    private CImageAsset m_Image;
    private CImageAssetList m_ImageList;

    //公共
    public CImageFunOrder m_FunOrder;

    protected override void Init()
    {
        // Looks up the components only once. Which one must exist depends on the mode: m_Image for
        // the first two modes, m_ImageList for DifferentAsset.
        if(m_Image!=null || m_ImageList!=null)
        {
            return;
        }
        m_Image = GetComponent<CImageAsset>();
        m_ImageList = GetComponent<CImageAssetList>();
        if(m_Image==null && m_ImageList == null)
        {
            Utility.Log("-----------------------    " + m_Name + "   找不到CImageAsset或者CImageAssetList ！！！！！");
        }
    }

    protected override void DataCB(object result)
    {
        if(m_FunOrder.FunName == ImageFunOrder.SetPictureByResult)
        {
            string key = result.ToString();
            // Object.Equals compares with the string "null", so only a string result with that
            // text clears the image.
            if (result.Equals("null"))
            {
                m_Image.Clear();
            }                
            else
            {
                m_Image.UpdateImage(key);
            }
        }else if(m_FunOrder.FunName == ImageFunOrder.ChangePicture)
        {
            // FunAgr holds "value,picture" pairs separated by ';'. With "0,iconA;1,null", result 0
            // shows iconA, 1 clears, and 2 clears and logs an error. Each pair needs a comma or
            // prm[1] throws, a repeated value keeps its last picture, and the table is rebuilt on
            // every call.
            string[] funAgrs = m_FunOrder.FunAgr.Split(';');
            Dictionary<string, string> imageMap = new Dictionary<string, string>();
            foreach(string agr in funAgrs)
            {
                string[] prm = agr.Split(',');
                imageMap[prm[0]] = prm[1];
            }
            string pictureName;
            if (imageMap.TryGetValue(result.ToString(), out pictureName))
            {
                if (pictureName == "null")
                {
                    m_Image.Clear();
                }else
                {
                    m_Image.UpdateImage(pictureName);
                }
            }else
            {
                m_Image.Clear();
                Utility.LogError("----------------------------  "+ m_Name + " 数据没有对应图片  " + result.ToString());
            }
        }
        else if (m_FunOrder.FunName == ImageFunOrder.DifferentAsset)
        {
            // An empty or "null" value clears the picture. Anything else must parse as an int, and
            // an index past the end of the list leaves the picture unchanged.
            if(result.ToString() == "null" || result.ToString().Length <= 0)
            {
                m_ImageList.Clear();
            }
            else
            {
                m_ImageList.UpdateImage(int.Parse(result.ToString()));
            }            
        }
    }

    public override void Destroy()
    {
        if(m_Image != null)
        {
            m_Image.Clear();
        }
        if (m_ImageList != null)
        {
            m_ImageList.Clear();
        }
    }
}
