/*
 * Makes a GUITexture act as a touch button: each frame any touch inside it counts as pressed, the
 * matching texture is shown, and a release runs OnAction on this object's ButtonAction, if it has
 * one.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class BaseButton : MonoBehaviour
{
	private GUITexture gui;

	public Texture2D normalStateTexture;
	public Texture2D pressedStateTexture;

	private bool pressed = false;
	private bool newPress;

	// Use this for initialization
	void Start ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}

	// Update is called once per frame
	void Update ()
	{
		newPress = false;
		
		int touches = Input.touchCount;
		
		for (int i = 0; i < touches; i++)
		{
			Touch t = Input.GetTouch(i);

			if (gui.HitTest(t.position))
				newPress = true;
		}

		// The action runs on release: the button was pressed last frame and no touch hits it now,
		// whether the finger lifted or slid off.
		if (pressed == true && newPress == false)
		{
			ButtonAction buttonAction = (ButtonAction)gameObject.GetComponent(typeof(ButtonAction));
	
			if (buttonAction != null)
				buttonAction.OnAction();
		}
		
		
			
		pressed = newPress;


		if (pressed == true)
			gui.texture = pressedStateTexture;
		else
			gui.texture = normalStateTexture;
	}
}
