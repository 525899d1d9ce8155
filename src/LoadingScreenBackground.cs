/*
 * Stretches its GUITexture over the whole screen with a pixel inset centred on its position. At
 * 960x640 the inset is (-480, -320, 960, 640).
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LoadingScreenBackground : MonoBehaviour
{
	private GUITexture gui;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		gui.pixelInset = checked(new Rect((float)((0 - Screen.width) / 2), (float)((0 - Screen.height) / 2), (float)Screen.width, (float)Screen.height));
	}

	public virtual void Main()
	{
	}
}
