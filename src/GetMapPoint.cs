/*
 * Finds a CMap in the scene and logs its name, or reports that none exists.
 */
using UnityEngine;

public class GetMapPoint : MonoBehaviour
{

    public void PrintPoint()
    {
        CMap map = FindObjectOfType<CMap>();
        if (map == null)
        {
            print("NO CMap!");
            return;
        }
        Utility.Log(map.name);
    }
}
