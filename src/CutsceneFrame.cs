/*
 * Shows one frame of a cutscene. Start picks the English or Japanese lines, sets the frame's depth
 * from frameNumber, and scales its image and text from a 960-pixel-wide layout to the screen
 * width. NextLine steps through the lines. After the last line it sends NextFrame up to the
 * parent, or TotallyFinished on the final frame, and sets transitioning so that Update slides the
 * frame off to the right and destroys it.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneFrame : MonoBehaviour {
	private GUITexture image;
	private GUIText text;
	public int frameNumber;
	public string[] TextStrings;
	public string[] JapaneseStrings;
	public string[] ActiveStrings;
	public int currentTextIndex;
	private int numScenes;
	private bool transitioning;
	
	public CutsceneFrame() {
		frameNumber = 6;
		numScenes = 5;
	}
	
	public virtual void Start() {
		text = (GUIText)this.gameObject.GetComponentInChildren(typeof(GUIText));
		
		// The frame count is read from a CutsceneController on the direct parent, so the frame
		// must sit right under it.
		numScenes = ((CutsceneController)transform.parent.gameObject.GetComponent(typeof(CutsceneController))).frames.Length;
		
		if ( PlayerData.japanese )
		{
			// Drops the assigned font while the Japanese strings are shown.
			text.font = null;
			ActiveStrings = JapaneseStrings;
		} else 
		{
			ActiveStrings = TextStrings;
		}
		
		// z is minus frameNumber, so frame 2 sits at -2 and frame 3 at -3; the text is placed 0.1
		// above that value.
		this.transform.position = new Vector3(0.5f, 0.5f, 0 - frameNumber);
		image = this.gameObject.guiTexture;
		float textZ = this.transform.position.z + 0.1f;
		Vector3 textLocalPos = text.transform.localPosition;
		textLocalPos.z = textZ;
		text.transform.localPosition = textLocalPos;
		
		float resScale = 1f;
		
		float screenWidth = (float)Screen.width + 0;
		// Example: on a 1920-pixel-wide screen resScale is 2, so the inset starts at -960,-640,
		// the text offset is -500, and the authored width and height are doubled.
		resScale = screenWidth / 960f;
		
		float newLeftPos = -480f * resScale;
		Rect inset = image.pixelInset;
		inset.x = newLeftPos;
		image.pixelInset = inset;
		float newTopPos = -320f * resScale;
		inset = image.pixelInset;
		inset.y = newTopPos;
		image.pixelInset = inset;
		float newTextPos = -250f * resScale;
		Vector2 textOffset = text.pixelOffset;
		textOffset.y = newTextPos;
		text.pixelOffset = textOffset;
		float newWidth = image.pixelInset.width * resScale;
		inset = image.pixelInset;
		inset.width = newWidth;
		image.pixelInset = inset;
		float newHeight = image.pixelInset.height * resScale;
		inset = image.pixelInset;
		inset.height = newHeight;
		image.pixelInset = inset;
		
		text.text = ActiveStrings[currentTextIndex];
	}
	
	public virtual void NextLine() {
		// Example with three lines: calls at index 0 and 1 advance the text, and the call at index
		// 2 starts the transition.
		if ( currentTextIndex < ActiveStrings.Length - 1 )
		{
			currentTextIndex += 1;
			text.text = ActiveStrings[currentTextIndex];
		} else 
		{
			// frameNumber is compared with the frame count, so frames are numbered from 1 and the
			// one equal to the count sends TotallyFinished.
			if ( frameNumber < numScenes )
			{
				transitioning = true;
				this.SendMessageUpwards("NextFrame");
			} else 
			{
				transitioning = true;
				this.SendMessageUpwards("TotallyFinished");
			}
		}
	}
	
	public virtual void Update() {
		if ( transitioning )
		{
			// The frame moves 5 viewport units per second, so from x 0.5 it passes 10 and is
			// destroyed after about 1.9 seconds.
			float newX = transform.position.x + Time.deltaTime * 5f;
			Vector3 framePos = transform.position;
			framePos.x = newX;
			transform.position = framePos;
			if ( transform.position.x > 10 )
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	
	public virtual void Main() {
	}
	
}
