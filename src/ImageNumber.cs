/*
 * Shows one character of a formatted amount by swapping the sprite of the Image on the same
 * GameObject, choosing from a 14-entry sprite table.
 */
using UnityEngine;

public class ImageNumber : MonoBehaviour {

    /// <summary>
    /// Indices 0-9 hold the digits '0'-'9', 10 holds ',', 11 G, 12 K and 13 M. The array needs at
    /// least 14 entries for the higher cases to resolve.
    /// </summary>
    public Sprite[] m_spList = new Sprite[14];

    public void SetNumber(char num)
    {
        // Letter suffixes match either case, so 'k' and 'K' share sprite 12. Any other character,
        // such as '.' or a space, sets the sprite to null; e.g. "1.5K" gives 1, no sprite, 5, K.
        switch(num)
        {
            case '0':
                // The Image is looked up with GetComponent on every call, so it must sit on this
                // same GameObject.
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[0];
                break;
            case '1':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[1];
                break;
            case '2':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[2];
                break;
            case '3':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[3];
                break;
            case '4':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[4];
                break;
            case '5':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[5];
                break;
            case '6':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[6];
                break;
            case '7':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[7];
                break;
            case '8':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[8];
                break;
            case '9':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[9];
                break;
            case ',':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[10];
                break;
            case 'G':
            case 'g':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[11];
                break;
            case 'K':
            case 'k':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[12];
                break;
            case 'M':
            case 'm':
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = m_spList[13];
                break;
            default:
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = null;
                break;
        }
    }


}
