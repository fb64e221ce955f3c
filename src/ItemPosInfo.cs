/*
 * Inspector component with a type and a group index, both defaulting to 1.
 */
using UnityEngine;

public class ItemPosInfo : MonoBehaviour
{
    public int type = 1;
    public int groupidx = 1;
}
