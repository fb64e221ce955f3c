/*
 * Fills or hides a large employee card from an EmployeData. Only ids above 0 are shown; the name
 * is coloured from the three RGB strings that GetColor returns. The portrait and three frames are
 * chosen by level. Hiding always resets the title and bottom frames to level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPerson : MonoBehaviour {
    public GameObject g_PersonObj;
    public CImageAsset g_PersonImg;
    public CImageAsset g_PersonFrame;
    public CImageAsset g_PersonTitelFrame;
    public CImageAsset g_PersonBottomFrame;
    public Text g_Name;
    public void SetEmployee(EmployeData data)
    {
        if (data.nId > 0)
        {
            string[] cArray = data.GetColor();

            int colorR = int.Parse(cArray[0]);
            int colorG = int.Parse(cArray[1]);
            int colorB = int.Parse(cArray[2]);
            g_Name.color = new Color(colorR / 255f,colorG / 255f,colorB / 255f,1);
            g_Name.text = data.sName;
            g_PersonImg.UpdateImage(data.g_Icon);
            g_PersonFrame.UpdateImage("grade_" + data.nLevel);
            g_PersonTitelFrame.UpdateImage("grade_bt_" + data.nLevel);
            g_PersonBottomFrame.UpdateImage("grade_bt_" + data.nLevel);
            SetShow(true);
        }
        else
        {
            SetShow(false);
        }
    }

    public void SetShow(bool show)
    {
        g_PersonObj.SetActive(show);
        if (!show)
        {
            g_PersonTitelFrame.UpdateImage("grade_bt_" + 1);
            g_PersonBottomFrame.UpdateImage("grade_bt_" + 1);
        }
        
    }
}
