/*
 * Passes sprite names to a list of CImageAsset slots by index and clears them all together.
 * UpdateIndexImg needs an index inside m_ImgLst.
 */
using System.Collections.Generic;
using UnityEngine;

public class CImageList : MonoBehaviour
{

    public List<CImageAsset> m_ImgLst;

    public void UpdateIndexImg(int index,string name)
    {
        m_ImgLst[index].UpdateImage(name);
    }

    public void Clear()
    {
        foreach (CImageAsset img in m_ImgLst)
        {
            img.Clear();
        }
    }
}
