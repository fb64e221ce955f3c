using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading screen on the top UI layer, shown while the package is unpacked and resources are
/// checked (before CGame.Init). Children: m_Bar (filled Image), m_Percent and m_Text (Text),
/// m_Tip (tip panel).
/// </summary>
public class CLoadingDlg : CUnityDialog
{
    public static CLoadingDlg g_Instance = null;

    /// <summary>
    /// Creates the dialog at once on the first show, so g_Instance is usable right after the call;
    /// hiding keeps the instance for the next show.
    /// </summary>
    public static void SetLodingShow(bool show)
    {
        if (show)
        {
            if (g_Instance == null)
            {
                g_Instance = CDialogBase.CreateDialog<CLoadingDlg>(CGame._instance.m_TopUI, "Main/LoadingDlg");
            }
            else
            {
                g_Instance.SetActive(true);
            }
        }
        else
        {
            if (g_Instance != null)
            {
                g_Instance.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Progress cur of max: bar fill and whole percent, e.g. (15, 30) gives half a bar and "50%".
    /// </summary>
    public void SetData(float cur, float max)
    {
        float rate = max > 0 ? cur / max : 0f;
        rate = System.Math.Max(0f, System.Math.Min(1f, rate));
        GameObject bar = GetGameObj("m_Bar");
        if (bar != null)
        {
            Image img = bar.GetComponent<Image>();
            if (img != null)
            {
                img.fillAmount = rate;
            }
        }
        SetAttrVal("m_Percent", "Text", (int)(rate * 100) + "%");
    }

    public void SetTipShow(bool show)
    {
        SetAttrShow("m_Tip", show);
    }

    public void SetText(string text)
    {
        SetAttrVal("m_Text", "Text", text);
    }

    public override void DeleteAll()
    {
        base.DeleteAll();
        g_Instance = null;
    }
}
