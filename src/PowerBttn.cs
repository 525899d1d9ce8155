/*
 * Drives one power button in the power menu. Refresh finds the Powers object, the info panel under
 * the same parent and the selector overlay matching the button's general type, then marks the
 * button locked when PlayerData reports zero for its powerNumber. A touch on the button asks
 * PowersObject to switch to it when allowed and, unless the button is hidden, moves the selector
 * over it and shows its info.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[Serializable]
public class PowerBttn : MonoBehaviour
{
	private GUITexture gui;

	public PowerInfoController infoController;

	public generalPowerType generalType;

	public PowersObject pwrObj;

	public string infoTextName = "info_";

	public int powerNumber;

	public bool locked;

	public bool hidden;

	private SelectedOverlay selectedOverlay;

	public virtual void Start()
	{
		Refresh();
	}

	public virtual void Refresh()
	{
		locked = false;
		hidden = false;
		pwrObj = (PowersObject)GameObject.FindGameObjectWithTag("Powers").GetComponent(typeof(PowersObject));
		infoController = (PowerInfoController)gameObject.transform.parent.gameObject.GetComponentInChildren(typeof(PowerInfoController));
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		// Default grey tint; the lock checks below may override it.
		gui.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		switch (generalType)
		{
		case generalPowerType.Primary:
			selectedOverlay = (SelectedOverlay)GameObject.Find("AttackSelector").GetComponent(typeof(SelectedOverlay));
			break;
		case generalPowerType.Defensive:
			selectedOverlay = (SelectedOverlay)GameObject.Find("DefenseSelector").GetComponent(typeof(SelectedOverlay));
			break;
		case generalPowerType.Special:
			selectedOverlay = (SelectedOverlay)GameObject.Find("SpecialSelector").GetComponent(typeof(SelectedOverlay));
			break;
		}
		// Locking shows by powerNumber: locked buttons at 9 and below are hidden and fully
		// transparent, 10 to 19 are dimmed to alpha 0.2, and 20 and up keep the default grey.
		locked = PlayerData.checkPower(powerNumber) == 0;
		if (powerNumber > 9)
		{
			if (powerNumber < 20 && locked)
			{
				gui.color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
			}
		}
		else if (locked)
		{
			hidden = true;
			gui.color = new Color(1f, 1f, 1f, 0f);
		}
	}

	public virtual void Update()
	{
		int touchCount = Input.touchCount;
		// Runs for every touch present this frame, not only for new ones.
		for (int i = 0; i < touchCount; i = checked(i + 1))
		{
			Touch touch = Input.GetTouch(i);
			if (gui.HitTest(touch.position))
			{
				// Power numbers 20 and up can be chosen even while locked.
				if (pwrObj != null && (!locked || powerNumber >= 20))
				{
					pwrObj.ChangePowerFromBttn(this);
				}
				if (!hidden)
				{
					SetCursor();
					SetSelected();
				}
			}
		}
	}

	public virtual void SetCursor()
	{
		if (selectedOverlay != null)
		{
			selectedOverlay.CenterOver(gui);
		}
	}

	public virtual void SetSelected()
	{
		infoController.InfoChanged(this);
	}
}
