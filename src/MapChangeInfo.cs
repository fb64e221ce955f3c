/*
 * Inspector component holding an array of next shape ids and a fly value.
 */
using UnityEngine;

public class MapChangeInfo : MonoBehaviour
{
    public int[] m_NextShapeid;
    public int m_Fly;
}
