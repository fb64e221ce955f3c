/*
 * Colours a sibling Text by comparing an integer parsed from the incoming data with m_MaxValue,
 * but only when the order is Contrast. Values at or above m_MaxValue get m_EnoughColor and lower
 * values get m_NotEnoughColor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CColor : CComponentBase
{

    [Serializable]
    public class CTextFunOrder
    {
        public CColorOrder FunName;
        public string FunAgr;
    }

    public enum CColorOrder
    {
        Contrast,
    }

    public int m_MaxValue;
    public CTextFunOrder m_FunOrder;
    public Color m_EnoughColor;
    public Color m_NotEnoughColor;
    private Text m_Text;

    protected override void Init()
    {
        if(m_Text != null)
        {
            return;
        }
        m_Text = GetComponent<Text>();
    }

    protected override void DataCB(object result)
    {
        // int.Parse throws on text that is not a whole number, such as "12.5". Example: with
        // m_MaxValue 10, the value "10" gives m_EnoughColor and "9" gives m_NotEnoughColor.
        int val = int.Parse(result.ToString());
        if (m_FunOrder.FunName==CColorOrder.Contrast)
        {
            if(val >= m_MaxValue)
            {
                m_Text.color = m_EnoughColor;
            }else
            {
                m_Text.color = m_NotEnoughColor;
            }
        }        
    }
}
