/*
 * Centres its GUITexture as a 1024-pixel square and halves it on screens narrower than 960 pixels.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LoadingScreenForground : MonoBehaviour
{
	private GUITexture gui;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		float width = 1024f;
		float height = 1024f;
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		gui.pixelInset = new Rect(0f - width / 2f, 0f - height / 2f, width, height);
		if ((float)Screen.width < 960f)
		{
			// Halving every field keeps the square centred: (-512, -512, 1024, 1024) becomes
			// (-256, -256, 512, 512).
			gui.pixelInset = new Rect(gui.pixelInset.x / 2f, gui.pixelInset.y / 2f, gui.pixelInset.width / 2f, gui.pixelInset.height / 2f);
		}
	}

	public virtual void Main()
	{
	}
}
