using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world-space panel over a building (set in the building prefab): the info group with name and
/// level, the progress group with the time left and its bar, the collect group and the state
/// panel.
/// </summary>
public class CUIInfo : MonoBehaviour
{
    public CanvasGroup groupInfo;
    public CanvasGroup groupProgress;
    public CanvasGroup groupCollect;
    public Text TimeLeft;
    public Text Name;
    public Text Level;
    public Image Progress;
    [HideInInspector]
    public CBuilding m_Building;
    [HideInInspector]
    public GameObject g_State;
}
