using System;
using UnityEngine;

/// <summary>
/// Fades the object's GUITexture in and out over fadeTime seconds. The texture starts hidden;
/// FadeIn brings it to the alpha it was made with, FadeOut back to 0.
/// </summary>
[RequireComponent(typeof(GUITexture))]
[Serializable]
public class FadeController : MonoBehaviour
{
	public float fadeTime = 1f;

	private GUITexture gui;

	private float shownAlpha;

	private float targetAlpha;

	public virtual void Awake()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		shownAlpha = gui.color.a;
		SetAlpha(0);
	}

	public virtual void FadeIn()
	{
		targetAlpha = shownAlpha;
	}

	public virtual void FadeOut()
	{
		targetAlpha = 0;
	}

	public virtual void Update()
	{
		float step = shownAlpha * Time.deltaTime / fadeTime;
		float alpha = gui.color.a;
		SetAlpha(alpha < targetAlpha ? Mathf.Min(alpha + step, targetAlpha) : Mathf.Max(alpha - step, targetAlpha));
	}

	private void SetAlpha(float alpha)
	{
		Color color = gui.color;
		color.a = alpha;
		gui.color = color;
	}
}
