/*
 * Shows one player grade badge by loading the image named "oilgrade_" followed by the grade
 * number.
 */
using UnityEngine;

public class CPlayerOilItem : CUnityDialog
{
    public CImageAsset g_OilGrade;

    public void SetData(int grade)
    {
        g_OilGrade.UpdateImage("oilgrade_" + grade);
    }
}
