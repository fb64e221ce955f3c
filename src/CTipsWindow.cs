using System;

/// <summary>
/// Question box on the top UI layer: title, text and up to two buttons named by "Yes,No". The
/// buttons send 1 (first) and 2 (second) to OnMessage; the box hides and passes that number to the
/// callback of the Show that opened it. Children: m_Title, m_Content, m_Btn1, m_Btn1Text, m_Btn2,
/// m_Btn2Text.
/// </summary>
public class CTipsWindow : CUnityDialog
{
    static CTipsWindow m_Instance = null;
    private Action<int> m_CallBack;

    public static void Show(string content, string buttons, string title, Action<int> callBack)
    {
        if (m_Instance == null)
        {
            m_Instance = CDialogBase.CreateDialog<CTipsWindow>(CGame._instance.m_TopUI, "Main/TipsWindow");
        }
        else
        {
            m_Instance.SetActive(true);
        }
        m_Instance.SetData(content, buttons, title, callBack);
    }

    private void SetData(string content, string buttons, string title, Action<int> callBack)
    {
        m_CallBack = callBack;
        SetAttrVal("m_Title", "Text", title);
        SetAttrVal("m_Content", "Text", content);
        string[] names = buttons.Split(',');
        SetAttrVal("m_Btn1Text", "Text", names[0]);
        SetAttrShow("m_Btn2", names.Length > 1);
        if (names.Length > 1)
        {
            SetAttrVal("m_Btn2Text", "Text", names[1]);
        }
    }

    public override void OnMessage(int msgid)
    {
        Action<int> cb = m_CallBack;
        m_CallBack = null;
        SetActive(false);
        if (cb != null)
        {
            cb(msgid);
        }
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        m_Instance = null;
    }
}
