using UnityEngine;

/// <summary>
/// Inspector component with a monster group's index, style, counts and radius.
/// </summary>
public class MonsterGroupInfo : MonoBehaviour {
    public int groupidx = 1;
    public string style = "random";
    public int maxcount = 8;
    public int mincount = 2;
    public int nowcount = 4;
    public int radius = 5000;
}
