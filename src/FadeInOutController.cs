/*
 * Fades a GUITexture in or out by changing its alpha by fadeSpeed per second. Fading in stops at
 * full opacity, while fading out destroys the whole GameObject once alpha drops below zero. At the
 * default speed of 0.1, a full fade takes ten seconds.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class FadeInOutController : MonoBehaviour
{
	public GUITexture gui;

	public bool fadeOut;

	public float fadeSpeed;

	public FadeInOutController()
	{
		fadeSpeed = 0.1f;
	}

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		Color color = gui.color;
		// The starting alpha is the opposite of the target, so a fade-in starts invisible and a
		// fade-out starts opaque.
		if (!fadeOut)
		{
			color.a = 0;
		}
		else
		{
			color.a = 1;
		}
		gui.color = color;
	}

	public virtual void Update()
	{
		if (gui != null)
		{
			Color color = gui.color;
			if (!fadeOut)
			{
				color.a = color.a + Time.deltaTime * fadeSpeed;
				if (!(color.a <= 1f))
				{
					color.a = 1;
				}
			}
			else
			{
				color.a = color.a - Time.deltaTime * fadeSpeed;
				if (!(color.a >= 0f))
				{
					Destroy(gameObject);
				}
			}
			gui.color = color;
		}
	}

	public virtual void Main()
	{
	}
}
