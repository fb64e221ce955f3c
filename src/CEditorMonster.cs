/*
 * Plain data component holding spawn settings for a monster or group; CAddMonster fills most
 * fields, while iff keeps its default of 2.
 */
using UnityEngine;

public class CEditorMonster : MonoBehaviour {
	public int mincount;
	public int maxcount;
	public int count;
	public int groupid;
	public int monstersid;
	public int monstersshapeid;
	public Vector3 center;
	public float radius;
	public bool review = false;
	public string style;
	public int iff = 2;
    public Vector3 obspos;
	public float obsradius;
	public float obsheight;
    public bool isresist;
}
