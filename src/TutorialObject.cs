/*
 * Pauses the level and shows a full-screen tutorial image, centred on the object's screen
 * position.
 */
using UnityEngine;
[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class TutorialObject : MonoBehaviour
{
	private GUITexture gui;
	public TutorialType type;
	
	public Texture jpTexture;
	
	// Use this for initialization
	public virtual void Start ()
	{
		float width = 960;
		float height = 640;

		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("Pause");
		
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		
		if(PlayerData.japanese)
			gui.texture=jpTexture;

		gui.pixelInset = new Rect( -width / 2, -height / 2, width, height);
		// The 960x640 image sits at inset (-480,-320); on screens narrower than 960 pixels every
		// inset value is halved to (-240,-160,480,320).
		if(Screen.width <960){
			gui.pixelInset = new Rect(gui.pixelInset.x/2, gui.pixelInset.y/2, gui.pixelInset.width/2, gui.pixelInset.height/2);	
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}
	
	public virtual void OnGui(){
	}
}
