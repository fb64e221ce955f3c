/*
 * Writes m_Prefix plus the incoming value into a sibling Text. Under the Filter order, the text is
 * blanked when FunAgr equals the raw value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CText : CComponentBase
{    
    [Serializable]
    public class CTextFunOrder
    {
        public TextFunOrder FunName;
        public string FunAgr;
    }
    
    public enum TextFunOrder
    {
        Null,
        // 过滤
        Filter
    }
    
    //公共  
    public string m_Prefix = string.Empty;
    public CTextFunOrder m_FunOrder;
    private Text m_Text;

    protected override void Init()
    {
        if(m_Text != null)
        {
            return;
        }
        m_Text = GetComponent<Text>();
        if (m_Text == null)
        {
            Utility.Log("-----------------------    " + m_Name + "   找不到Text ！！！！！");
        }
    }

    protected override void DataCB(object result)
    {
        string txt = m_Prefix + result.ToString();
        // The filter compares the value without the prefix. With FunAgr "0" and prefix "x", 0
        // gives "" and 3 gives "x3".
        if(m_FunOrder.FunName == TextFunOrder.Filter && result.ToString() == m_FunOrder.FunAgr)
        {
            txt = string.Empty;
        }
        m_Text.text = txt;
    }

    public override void Destroy()
    {
        m_Text.text = string.Empty;
        base.Destroy();
    }
}
