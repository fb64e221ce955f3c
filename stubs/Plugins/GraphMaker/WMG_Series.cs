// Stands in for the Graph Maker chart asset's series component (WMG_Series): it holds the
// points that CTradeDlg writes. Nothing is drawn; a Text on the same object shows the points'
// values, left to right, as the renderer stand-in prints text.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WMG_Series : MonoBehaviour
{
    public List<Vector2> pointValues = new List<Vector2>();

    void LateUpdate()
    {
        Text text = GetComponent<Text>();
        if (text != null)
        {
            text.text = string.Join(" ", pointValues.ConvertAll(p => p.y.ToString()).ToArray());
        }
    }
}
