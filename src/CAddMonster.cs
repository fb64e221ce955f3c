/*
 * Spawns editor monster placements. It builds a named group object under the scene's "Monsters"
 * object and instantiates prefabs loaded from Resources by monster type id. It then copies its own
 * spawn settings onto a CEditorMonster component on each instance, and CreateMonsters picks the
 * path from the style string.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class CAddMonster : MonoBehaviour
{
	public Vector3 center = new Vector3(0f, 0f, 0f);
	public float radius = 20f;
	public string style;
	public int mincount;
	public int count;
	public bool isresist;
	public int maxcount;
	public int triggercount;
	public bool istrigger;
	public int[] monsterstypeid;
	public int monstershapeid;
	public bool review = false;
	public int groupid;
	public Vector3 obspos;
	public float obsradius;
	public float obsheight;

    /// <summary>
    /// Only the exact strings "random" and "fixed" act; any other style, including null, creates
    /// nothing.
    /// </summary>
    public void CreateMonsters()
    {
        if (style == "random")
        {
            CreateRandom();
        }
        else if (style=="fixed")
        {
            CreateFixed();
        }
    }
		
    public void CreateRandom()
    {
        // The group object carries its own CEditorMonster, which records only the style.
        GameObject group = new GameObject("group" + groupid);
        group.AddComponent<CEditorMonster>().style = "random";

        // GameObject.Find returns null when no active "Monsters" object exists, and the parent
        // assignment then throws.
        GameObject monsters = GameObject.Find("Monsters");
        group.transform.parent = monsters.transform;

        // The int overload of UnityEngine.Random.Range excludes the upper bound, so with three ids
        // r is 0, 1 or 2; an empty monsterstypeid gives 0 and the index throws.
        int r = Random.Range(0, monsterstypeid.Length);
        // Prefabs are looked up as Char/<id> under a Resources folder; the instance keeps the
        // prefab's own position and rotation, not center.
        GameObject g = Resources.Load("Char/" + monsterstypeid[r].ToString(), typeof(GameObject)) as GameObject;
        GameObject tempmonster = Instantiate(g, g.transform.position, g.transform.rotation);

        tempmonster.transform.parent = group.transform;

        tempmonster.AddComponent<CEditorMonster>();
        CEditorMonster editormonster = tempmonster.GetComponent<CEditorMonster>();

        editormonster.style = style;
        editormonster.monstersid = monsterstypeid[r];
        editormonster.review = review;	
        editormonster.center = center;
        editormonster.radius = radius;		
        editormonster.count = count;
        editormonster.maxcount = maxcount;
        editormonster.mincount = mincount;
        editormonster.monstersshapeid = monstershapeid;
    }

    /// <summary>
    /// CreateRandom places one monster, while this spawns count monsters, each with its own random
    /// type, and also copies groupid and isresist onto each.
    /// </summary>
    public void CreateFixed()
    {
        GameObject group = new GameObject("group" + groupid);
        group.AddComponent<CEditorMonster>().style = "fixed";
        GameObject monsters = GameObject.Find("Monsters");
        group.transform.parent = monsters.transform;

        for (int j = 0; j < count; j++)
        {			
            int r = Random.Range(0, monsterstypeid.Length);
            GameObject g = Resources.Load("Char/" + monsterstypeid[r].ToString(), typeof(GameObject)) as GameObject;
            GameObject tempmonster = Instantiate(g, g.transform.position, g.transform.rotation);
            tempmonster.transform.parent = group.transform;
            tempmonster.AddComponent<CEditorMonster>();
            CEditorMonster editormonster = tempmonster.GetComponent<CEditorMonster>();
            editormonster.style = style;
            editormonster.monstersid = monsterstypeid[r];
            editormonster.review = review;	
            editormonster.center = center;
            editormonster.radius = radius;			
            editormonster.count = count;
            editormonster.groupid = groupid;
            editormonster.maxcount = maxcount;
            editormonster.mincount = mincount;
            editormonster.isresist = isresist;
            editormonster.monstersshapeid = monstershapeid;
        }		
    }
}
