/*
 * Scales GUI element pixel positions in Start from a 1000 by 640 reference layout to the current
 * screen.
 */
using UnityEngine;

[System.Serializable]
public class GUIResizer : MonoBehaviour {
	
	public Vector2 iPadOffset = new Vector2(0,0);
	public Vector2 liteAddOffset = new Vector2(0,0);
	
	public void Start()
	{	
		GUITexture gTexture = gameObject.guiTexture;
		GUIText gText = gameObject.guiText;
		
        float screenWidth = Screen.width;
		float newScaleX = screenWidth/1000;
		
		float screenHeight = Screen.height;
		float newScaleY = screenHeight/640;
		
		// Height uses the horizontal factor too, keeping the texture's aspect ratio: on a 2000 by
		// 640 screen a 50 by 50 inset becomes 100 by 100.
		if(gTexture != null) gTexture.pixelInset = new Rect(gTexture.pixelInset.x*newScaleX, gTexture.pixelInset.y*newScaleY, gTexture.pixelInset.width*newScaleX, gTexture.pixelInset.height*newScaleX);
		if(gText != null) gText.pixelOffset = new Vector2(gText.pixelOffset.x * newScaleX, gText.pixelOffset.y * newScaleY);	
	}
}
