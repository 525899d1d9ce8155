using UnityEngine;

public class OptionsMenuController : MonoBehaviour {
	
	public bool showMenu = false;
	public Camera cam;
	public float minCameraDist = 5, minCameraAngle = 90f;
	public GUISkin skin;
	
	public float scale = 1f;
	
	public bool resetPressed = false;
	
	public bool mute = false;
	
	public bool showCredits = false;
	public Texture creditsImage;
	
	// Use this for initialization
	void Start () {
		// Takes the first enabled camera once at start. A camera added later is not picked up.
		cam = Camera.allCameras[0];
	}
	
	// Update is called once per frame
	void Update () {
		float dist = Vector3.Distance(transform.position, cam.transform.position);
		float angle = Vector3.Angle(cam.transform.forward, (transform.position - cam.transform.position).normalized);
		
		// The menu shows only while the camera is closer than minCameraDist and the angle to this
		// object is below minCameraAngle.
		if(dist < minCameraDist && angle < minCameraAngle)
			showMenu = true;
		else
			showMenu = false;
	}
	
	void OnGUI() {
		if(showMenu)
			ShowScreen();	
	}
	
	public void ShowScreen(){
		
		GUI.skin = skin;
		// Scale is reset on every pass so it follows the screen size. It halves the layout on
		// screens 480 pixels wide or less.
		scale = 1f;
		if(Screen.width <= 480)
			scale = .5f;
		
		Labels();
		// While the credits show, the buttons under them are not drawn, so a click only closes the credits.
		if(!showCredits){
			ResetGameButton();
			BackButton();
			SoundSwitch();
		}
		
		Credits();
	}
	
	public void Labels(){
		float width = 300*scale;
		GUI.Label(new Rect(Screen.width/2 - width/2, 175*scale, width, 100*scale), "Options Menu");
	}
	
	public void ResetGameButton(){
		// Reset takes two clicks. The first swaps in Cancel and a confirm button, and only the
		// confirm button clears the data.
		if(!resetPressed){
			if(GUI.Button(new Rect(100*scale, 260*scale, 300*scale, 100*scale), "Reset Game"))
				resetPressed = true;
		} else {
			if(GUI.Button(new Rect(100*scale, 260*scale, 300*scale, 100*scale), "Cancel"))
				resetPressed = false;			
			if(GUI.Button(new Rect(400*scale, 260*scale, 300*scale, 100*scale), "Clear Data?")){
				PlayerData.ResetGame();
				resetPressed = false;
			}
		}
	}
	
	public void BackButton(){
		if(GUI.Button(new Rect(100*scale, 460*scale, 200*scale, 75*scale), "Back"))
			GameObject.Find("MainMenu").SendMessage("OptionsBackButtonPressed");
	}
	
	public void SoundSwitch(){
		if(mute){
			if(GUI.Button(new Rect(100*scale, 380*scale, 200*scale, 75*scale), "Sound Off"))
				mute = false;
		} else {
			if(GUI.Button(new Rect(100*scale, 380*scale, 200*scale, 75*scale), "Sound On"))
				mute = true;
		}
		
		// Volume is reapplied on every GUI pass that draws the switch, so the global listener matches the mute flag
		// while the menu is shown.
		if(mute)
			AudioListener.volume = 0;
		else
			AudioListener.volume = 1;
		
	}
	
	public void Credits(){
		if(!showCredits && GUI.Button(new Rect(400*scale, 420*scale, 300*scale, 100*scale), "Credits"))
			showCredits = true;
		
		// The blank full-screen button catches any click and closes the credits. The image is
		// drawn over it.
		if(showCredits)
		{
			//the width and the height are desired to be the whole width and height
			if(GUI.Button(new Rect(0*scale, 0*scale, Screen.width, Screen.height), string.Empty))
				showCredits = false;
			
			//rect takes in absolute screen coords   //this should fill the entire screen
			GUI.DrawTexture(new Rect(0*scale, 0*scale, Screen.width, Screen.height), creditsImage);
		}
		
	}
}
