/*
 * Adds inspector settings for numbers to CImageList: a maximum, zero removal and a prefix.
 */
using UnityEngine;

public class CNumList: CImageList
{
    public int m_MaxNum;
    //公共
    public bool m_ZeroRemoval = true;
    public string m_Prefix;

    void Start()
    {
    }

    public void SetNum(int num)
    {
    }
}
