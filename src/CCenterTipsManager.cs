using System.Collections;
using UnityEngine;

namespace Client.LuaSystem
{
    /// <summary>
    /// Floating tip in the middle of the screen: a CUnityDialog on the top UI layer ("Main/CenterTips",
    /// child m_Text) that shows the latest text and hides itself after SHOW_TIME seconds.
    /// </summary>
    public class CCenterTipsManager
    {
        public const float SHOW_TIME = 2f;
        private CUnityDialog m_TipsDlg;

        public CCenterTipsManager()
        {
        }

        public void ShowTips(string content)
        {
            Utility.Log("Tips: " + content);
            if (CGame._instance == null)
            {
                return;
            }
            if (m_TipsDlg == null)
            {
                m_TipsDlg = CDialogBase.CreateDialog<CUnityDialog>(CGame._instance.m_TopUI, "Main/CenterTips");
            }
            else
            {
                m_TipsDlg.SetActive(true);
            }
            m_TipsDlg.SetAttrVal("m_Text", "Text", content);
            // A newer tip restarts the timer of the one shown.
            m_TipsDlg.StopAllCoroutines();
            m_TipsDlg.StartCoroutine(HideLater(m_TipsDlg));
        }

        private IEnumerator HideLater(CUnityDialog dlg)
        {
            yield return new WaitForSeconds(SHOW_TIME);
            dlg.SetActive(false);
        }
    }
}
