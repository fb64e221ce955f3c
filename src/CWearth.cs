/*
 * Holds time-of-day and weather state for a behaviour; Start sets it to day with sun.
 */
using UnityEngine;

public class CWearth : MonoBehaviour
{
    private CEffect m_RainEff;
    private AdayState m_Aday;
    private WearthState m_Wearth;
    // Use this for initialization
    void Start()
    {
        m_Aday = AdayState.Day;
        m_Wearth = WearthState.Sun;
    }

    private void Day()
    {

    }
}
