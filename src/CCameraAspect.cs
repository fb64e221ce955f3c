/*
 * Sizes the attached camera's viewport rect once in Awake so the picture keeps a centred 16:9
 * shape, with bars above and below or at the sides.
 */
using UnityEngine;

public class CCameraAspect : MonoBehaviour {

	void Awake()
	{
		Camera	camera =  this.gameObject.GetComponent<Camera>();
		
		float targetaspect = 16f / 9f;
		
		float windowaspect = (float)Screen.width / (float)Screen.height;
		
		
		// Example: a 4:3 window gives 1.333 / 1.778 = 0.75, so height 0.75 and y 0.125; a 21:9
		// window gives 1.3125 and a width of about 0.762.
		float scaleheight  = windowaspect / targetaspect;
		
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
	
}
