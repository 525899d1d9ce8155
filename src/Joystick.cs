using System;
using UnityEngine;

/// <summary>
/// On-screen touch pad drawn by a GUITexture. A finger that lands inside the pad's screen rect
/// (pixelInset around the object's viewport position) is followed until it lifts; position is its
/// offset from the pad's centre, each axis from -1 to 1, and back to zero once it lifts.
/// While not Alive the pad ignores touches.
/// </summary>
[RequireComponent(typeof(GUITexture))]
[Serializable]
public class Joystick : MonoBehaviour
{
	public Vector2 position;

	public bool Alive = true;

	private GUITexture gui;

	// The finger being followed, -1 for none.
	private int fingerId = -1;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}

	public virtual void Update()
	{
		if (!Alive)
		{
			Release();
			return;
		}
		Touch[] touches = Input.touches;
		if (fingerId < 0)
		{
			foreach (Touch touch in touches)
			{
				if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				{
					fingerId = touch.fingerId;
					break;
				}
			}
		}
		if (fingerId < 0)
		{
			return;
		}
		foreach (Touch touch in touches)
		{
			if (touch.fingerId == fingerId && touch.phase != TouchPhase.Ended)
			{
				Follow(touch.position);
				return;
			}
		}
		Release();
	}

	private void Follow(Vector2 touchPosition)
	{
		Rect inset = gui.pixelInset;
		Vector3 viewport = transform.position;
		float halfWidth = inset.width / 2;
		float halfHeight = inset.height / 2;
		float centreX = viewport.x * Screen.width + inset.x + halfWidth;
		float centreY = viewport.y * Screen.height + inset.y + halfHeight;
		position = new Vector2(Mathf.Clamp((touchPosition.x - centreX) / halfWidth, -1, 1), Mathf.Clamp((touchPosition.y - centreY) / halfHeight, -1, 1));
	}

	private void Release()
	{
		fingerId = -1;
		position = Vector2.zero;
	}

	/// <summary>
	/// The player can no longer be controlled: the pad lets go and hides.
	/// </summary>
	public virtual void Disable()
	{
		Release();
		gameObject.active = false;
	}
}
