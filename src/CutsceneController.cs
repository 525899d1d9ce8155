/*
 * Runs a cutscene of frame objects: touches or clicks send NextLine to the current frame,
 * NextFrame moves to the next one, and TotallyFinished plays an end transition before loading
 * nextLevelName. frameTimer spaces out touch input and, once negative, blocks all input.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CutsceneController : MonoBehaviour
{
	public string nextLevelName;
	public GameObject[] frames;
	public float frameTimer;
	public int activeFrameIndex;
	public Touch lastTouch;

	public virtual void Start()
	{
		Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		Time.timeScale = 1f;
	}

	public virtual void Update()
	{
		frameTimer += Time.deltaTime;
		// A touch advances a line only 1.5 seconds after the last advance, and only if the first
		// touch differs from lastTouch.
		if (frameTimer > 1.5)
		{
			if (Input.touches.Length > 0)
			{
				Touch touch = Input.touches[0];
				if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(touch, lastTouch))
				{
					lastTouch = touch;
					// Once activeFrameIndex reaches frames.Length, input no longer does anything.
					if (frames.Length > activeFrameIndex)
					{
						frames[activeFrameIndex].SendMessage("NextLine");
						frameTimer = 0;
					}
				}
			}
		}
		// Clicks skip the 1.5 second wait but are ignored while frameTimer is negative.
		if (frameTimer >= 0 && Input.GetMouseButtonDown(0))
		{
			if (frames.Length > activeFrameIndex)
			{
				frames[activeFrameIndex].SendMessage("NextLine");
				frameTimer = 0;
			}
		}
	}

	public virtual void NextFrame()
	{
		checked { activeFrameIndex++; }
	}

	public virtual void TotallyFinished()
	{
		// Pushes the timer far below zero so neither touches nor clicks advance lines during the
		// closing transition.
		frameTimer = -100000;
		StartCoroutine_Auto(LoadLevel(nextLevelName));
	}

	public virtual IEnumerator LoadLevel(string levelName)
	{
		Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		// The two-second wait gives the end transition time to show before the level loads.
		yield return new WaitForSeconds(2);
		Application.LoadLevel(levelName);
		Destroy(gameObject);
		yield break;
	}

	public virtual void Main()
	{
	}
}
