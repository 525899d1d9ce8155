/*
 * Once, in Awake, shifts the GUITexture's pixel inset by iPadOffset when the screen is wider than
 * 960 pixels, keeping its size unchanged.
 */
using UnityEngine;

[System.Serializable]
public class GUIIPadOffsetOnly : MonoBehaviour {
	
	public Vector2 iPadOffset = new Vector2(0,0);
	
	public void Awake()
	{
		GUITexture gTexture = gameObject.guiTexture;
		
		if( Screen.width > 960 ) // is iPad
		{
			if(gTexture != null) gTexture.pixelInset = new Rect(gTexture.pixelInset.x + iPadOffset.x, gTexture.pixelInset.y + iPadOffset.y, gTexture.pixelInset.width, gTexture.pixelInset.height);	
		}
	}
}
