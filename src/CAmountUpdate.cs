/*
 * Every frame, copies the characters of amountTxt onto a row of digit images: character i sets
 * spImg[i] through its ImageNumber component, and images past the text's length are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CAmountUpdate : MonoBehaviour {

    public Text amountTxt;
    public Image[] spImg = new Image[11];
    private char[] chList;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        SetTextShow();
    }

    public void SetTextShow()
    {
        if (amountTxt!=null)
        {
            int length = amountTxt.text.Length;
            chList = new char[length];
            chList = amountTxt.text.ToCharArray();
            for (int i = 0; i < spImg.Length; i++)
            {
                // Text longer than spImg shows only its first spImg.Length characters; e.g.
                // "1,234" (5 characters) with 11 images shows 5 and hides 6.
                if (i < length)
                {
                    spImg[i].gameObject.SetActive(true);
                    spImg[i].GetComponent<ImageNumber>().SetNumber(chList[i]);
                    spImg[i].SetNativeSize();
                }
                else
                {
                    spImg[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
