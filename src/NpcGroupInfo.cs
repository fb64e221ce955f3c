using UnityEngine;

/// <summary>
/// Inspector component holding a group index that defaults to 1.
/// </summary>
public class NpcGroupInfo : MonoBehaviour {
    public int groupidx = 1;
}
