// Stands in for the Graph Maker chart asset's series component (WMG_Series): it holds the
// points that CTradeDlg writes; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
    public List<Vector2> pointValues = new List<Vector2>();
}
