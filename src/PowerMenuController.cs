using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PowerMenuController : MonoBehaviour
{
	public Component[] buttons;

	public virtual void Start()
	{
		StartCoroutine(Load());
	}

	/// <summary>
	/// After the frame ends, collects the PowerBttn children and marks those matching the choices
	/// stored in the Powers object. Primary buttons get full selection, cursor and info panel;
	/// defensive and special buttons get only the cursor, and only when PlayerData reports a
	/// nonzero value for their power.
	/// </summary>
	public virtual IEnumerator Load()
	{
		// Waiting for the end of the frame lets the buttons' Start calls run first, setting the
		// fields that SetCursor and SetSelected use.
		yield return new WaitForEndOfFrame();
		buttons = gameObject.GetComponentsInChildren(typeof(PowerBttn));
		PowersObject powersObject = (PowersObject)GameObject.FindGameObjectWithTag("Powers").GetComponent(typeof(PowersObject));
		int p = 0;
		Component[] array = buttons;
		int length = array.Length;
		while (p < length)
		{
			switch (((PowerBttn)array[p]).generalType)
			{
			case generalPowerType.Primary:
			{
				// The cast relies on each subclass setting generalType in its Start.
				PrimaryPowerBttn activePower = (PrimaryPowerBttn)array[p];
				if (activePower.powerType == powersObject.primary)
				{
					activePower.SetSelected();
				}
				break;
			}
			case generalPowerType.Defensive:
			{
				DefensivePowerBttn activePowerD = (DefensivePowerBttn)array[p];
				if (activePowerD.powerType == powersObject.defense && PlayerData.checkPower(((PowerBttn)array[p]).powerNumber) > 0)
				{
					activePowerD.SetCursor();
				}
				break;
			}
			case generalPowerType.Special:
			{
				SpecialPowerBttn activePowerS = (SpecialPowerBttn)array[p];
				if (activePowerS.powerType == powersObject.special && PlayerData.checkPower(((PowerBttn)array[p]).powerNumber) > 0)
				{
					activePowerS.SetCursor();
				}
				break;
			}
			}
			p = checked(p + 1);
		}
	}
}
