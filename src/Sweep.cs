using UnityEngine;

/// <summary>
/// Marks the border of the opened ground on the terrain: the terrain shader draws the edge at
/// "_DelineDis" cells from the centre.
/// </summary>
public class Sweep : MonoBehaviour
{
    Renderer m_Renderer;

    public void Ini()
    {
        m_Renderer = GetComponent<Renderer>();
    }

    public void SweepRecTerrain(int deline)
    {
        if (m_Renderer != null)
        {
            m_Renderer.material.SetFloat("_DelineDis", deline);
        }
    }
}
