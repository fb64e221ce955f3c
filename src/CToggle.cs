/*
 * Mirrors a Toggle's on state onto the visibility of g_Background. SetAwake syncs the state once
 * and subscribes to value changes. Release removes that subscription, so each SetAwake needs a
 * matching Release.
 */
using UnityEngine;
using UnityEngine.UI;

public class CToggle : MonoBehaviour
{
    public Toggle g_Toggle;
    public GameObject g_Background;

    private void OnValueChanged(bool check)
    {
        ChangeState();
    }

    private void ChangeState()
    {
        //当前状态
        if (g_Toggle.isOn)
        {
            if (g_Background != null)
            {
                g_Background.SetActive(true);
            }
        }
        else
        {
            if (g_Background != null)
            {
                g_Background.SetActive(false);
            }
        }
    }
    public void SetDisable()
    {
    }

    public void SetAwake()
    {
        ChangeState();
        g_Toggle.onValueChanged.AddListener(OnValueChanged);
    }

    public void Release()
    {
        g_Toggle.onValueChanged.RemoveListener(OnValueChanged);
    }
}
