/*
 * Inspector component naming a map id and a start point string.
 */
using UnityEngine;

public class MapJumpInfo : MonoBehaviour {
    public int mapid = 1001;
    public string start = "start1";

}
