/*
 * Shows the description image for the last selected power button and refreshes the whole power
 * menu on request. InfoChanged loads the image under Menus/PowerMenu/PowerInfo/ named by the
 * button's infoTextName, with _locked appended when the button is locked. RefreshPowerMenu
 * broadcasts Refresh under the parent, then reselects the current button so its image matches the
 * new lock state.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[Serializable]
public class PowerInfoController : MonoBehaviour
{
	private GUITexture gui;

	public PowerBttn currentPowerBttn;

	public Touch lastTouch;

	public bool attemptingPurchase;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}

	public virtual void InfoChanged(PowerBttn powerBttn)
	{
		currentPowerBttn = powerBttn;
		Texture lockedTexture;
		if (currentPowerBttn.locked)
		{
			lockedTexture = (Texture)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Menus/PowerMenu/PowerInfo/", powerBttn.infoTextName), "_locked"));
			// If no locked image exists, the previous texture stays.
			if (lockedTexture != null)
			{
				gui.texture = lockedTexture;
			}
		}
		else
		{
			gui.texture = (Texture)Resources.Load(RuntimeServices.op_Addition("Menus/PowerMenu/PowerInfo/", powerBttn.infoTextName));
		}
	}

	public virtual void Update()
	{
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i = checked(i + 1))
		{
			Touch touch = Input.GetTouch(i);
			if (!RuntimeServices.EqualityOperator(lastTouch, null))
			{
				if (!RuntimeServices.EqualityOperator(touch, lastTouch))
				{
					lastTouch = touch;
				}
				else
				{
					break;
				}
			}
		}
	}

	public virtual void RefreshPowerMenu()
	{
		attemptingPurchase = false;
		// DontRequireReceiver skips children that have no Refresh method without raising an error.
		transform.parent.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);
		if (currentPowerBttn != null)
		{
			currentPowerBttn.SetSelected();
		}
	}
}
