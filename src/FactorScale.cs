/*
 * Chooses the CanvasScaler match mode once at start by comparing the screen aspect with 1920x1080.
 */
using UnityEngine;
using UnityEngine.UI;

public class FactorScale : MonoBehaviour {

	void Start () {
		
		float targetWidth = 1920;
		float targetHeight = 1080;
		float screenWidth = 0;
		float screenHeight = 0;
		float factor = 0;
		
		screenWidth = Screen.width;

		screenHeight = Screen.height;
		
		float targetScale = targetWidth / targetHeight;
		float currentScale = screenWidth / screenHeight;
		
		if (currentScale < targetScale)
		{
			factor = targetScale / currentScale;
		}
		
		CanvasScaler scaler = transform.GetComponent<CanvasScaler> ();
		
		
		
		// factor stays 0 at 16:9 or wider, which matches height (1); narrower screens such as 4:3
		// get factor 1.333 and match width (0).
		if (factor == 0)
		{
			scaler.matchWidthOrHeight = 1;  
		}
		else
		{
			scaler.matchWidthOrHeight = 0;  
		}
	}

}
