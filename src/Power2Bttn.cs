/*
 * Draws a textured button near the top left with immediate-mode GUI; clicking it loads the scene
 * named Level1.
 */
using UnityEngine;

[System.Serializable]
public class Power2Bttn : MonoBehaviour {
	public Texture btnTexture;
	
	public virtual void OnGUI() {
		if ( GUI.Button(new Rect(5, 75, 125, 75), btnTexture) )
		{
			Application.LoadLevel("Level1");
		}
	}
	
	public virtual void Main() {
	}
	
}
