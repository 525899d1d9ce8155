/*
 * Draws a centred ad window with an image, a text area and yes/no buttons, scaled to the screen
 * width against a 960-pixel reference. ShowAd copies the text and image from a MarketingManager on
 * the same GameObject and enables this component so OnGUI runs. HideAd disables it. Button presses
 * go out through SendMessage on the same GameObject, where MarketingManager's AddClickYES and
 * AddClickNO handle them.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AdPopup : MonoBehaviour
{
	public GUISkin backgroundSkin;

	public Rect windowRect;

	public float scale;

	public Font smallFont;

	public Font bigFont;

	public Texture YesButton;

	public Texture NoButton;

	public Texture adImage;

	public string addText;

	public AdPopup()
	{
		scale = 1f;
		addText = string.Empty;
	}

	public virtual void OnGUI()
	{
		GUI.skin = backgroundSkin;
		// At 960 pixels wide the scale is 1. At 480 it is 0.5, which also switches the text area
		// to the small font.
		scale = (float)Screen.width / 960f;
		if (!(scale >= 1f))
		{
			GUI.skin.textArea.font = smallFont;
		}
		else
		{
			GUI.skin.textArea.font = bigFont;
		}
		float windowX = 400f;
		float windowY = 500f;
		// With scale 1 on a 960x640 screen, the 400x500 window is placed at (280, 70).
		windowRect = new Rect(Screen.width / 2 - windowX * scale * 0.5f, Screen.height / 2 - windowY * scale * 0.5f, windowX * scale, windowY * scale);
		GUI.Window(0, windowRect, id => WindowFunction(), string.Empty);
	}

	public virtual void ShowAd()
	{
		enabled = true;
		MarketingManager marketing = (MarketingManager)gameObject.GetComponent(typeof(MarketingManager));
		addText = marketing.adText;
		adImage = marketing.adImage;
	}

	public virtual void HideAd()
	{
		enabled = false;
	}

	public virtual void WindowFunction()
	{
		// Contents are laid out in window-local coordinates, so they use fractions of the window
		// size and ignore its screen position.
		Rect texrect = new Rect(windowRect.width * 0.1f, windowRect.height * 0.08f, windowRect.width * 0.8f, 100f * scale);
		GUI.DrawTexture(texrect, adImage);
		Rect box = new Rect(windowRect.width * 0.1f, windowRect.height * 0.29f, windowRect.width * 0.8f, 200f * scale);
		GUI.TextArea(box, addText);
		Rect yes = new Rect(windowRect.width * 0.1f, windowRect.height * 0.66f, windowRect.width * 0.8f, 100f * scale);
		if (GUI.Button(yes, YesButton))
		{
			SendMessage("AddClickYES");
		}
		Rect no = new Rect(windowRect.width * 0.1f, windowRect.height * 0.78f, windowRect.width * 0.8f, 100f * scale);
		if (GUI.Button(no, NoButton))
		{
			SendMessage("AddClickNO");
		}
	}

	public virtual void Main()
	{
	}
}
