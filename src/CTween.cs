using UnityEngine;

/// <summary>
/// Small UI tweens: alpha fades a CanvasGroup from one value to another over a duration; enable
/// sets an object active to "from" now and to "to" once the duration has passed (fade out, then
/// disable). Each running tween is one CTween on a hidden, always active host object, so it also
/// runs for objects that are inactive.
/// </summary>
public class CTween : MonoBehaviour
{
    static GameObject s_Host;

    GameObject m_Target;
    CanvasGroup m_Group;
    float m_Duration;
    float m_Time;
    float m_From;
    float m_To;
    bool m_IsEnable;
    bool m_EnableTo;

    static CTween Add(GameObject go, bool isEnable)
    {
        if (s_Host == null)
        {
            s_Host = new GameObject("CTween");
            DontDestroyOnLoad(s_Host);
        }
        // A later tween of the same kind on the same object replaces the running one.
        foreach (CTween t in s_Host.GetComponents<CTween>())
        {
            if (t.m_Target == go && t.m_IsEnable == isEnable)
            {
                Destroy(t);
            }
        }
        CTween tween = s_Host.AddComponent<CTween>();
        tween.m_Target = go;
        tween.m_IsEnable = isEnable;
        return tween;
    }

    public static void alpha(GameObject go, float duration, float from, float to)
    {
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group == null)
        {
            return;
        }
        CTween tween = Add(go, false);
        tween.m_Group = group;
        tween.m_Duration = duration;
        tween.m_From = from;
        tween.m_To = to;
        group.alpha = from;
    }

    public static void enable(GameObject go, float duration, bool from, bool to = false)
    {
        CTween tween = Add(go, true);
        tween.m_Duration = duration;
        tween.m_EnableTo = to;
        go.SetActive(from);
    }

    void Update()
    {
        if (m_Target == null)
        {
            Destroy(this);
            return;
        }
        m_Time += Time.deltaTime;
        bool done = m_Time >= m_Duration;
        if (m_IsEnable)
        {
            if (done)
            {
                m_Target.SetActive(m_EnableTo);
            }
        }
        else
        {
            m_Group.alpha = done ? m_To : Mathf.Lerp(m_From, m_To, m_Time / m_Duration);
        }
        if (done)
        {
            Destroy(this);
        }
    }
}
