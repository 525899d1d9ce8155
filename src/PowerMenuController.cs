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

	public virtual IEnumerator Load()
	{
		// Waits until the end of the frame so every button's Start and Refresh have run before the
		// equipped powers are marked.
		yield return new WaitForEndOfFrame();
		buttons = ((Component)this).gameObject.GetComponentsInChildren(typeof(PowerBttn));
		PowersObject pO = (PowersObject)(object)GameObject.FindGameObjectWithTag("Powers").GetComponent(typeof(PowersObject));
		int p = 0;
		Component[] array = buttons;
		int length = array.Length;
		while (p < length)
		{
			// The primary button only updates the info panel. Defensive and special buttons only
			// move their cursor, and only when checkPower is above zero.
			switch (((PowerBttn)(object)array[p]).generalType)
			{
			case generalPowerType.Primary:
			{
				// The cast assumes each button's generalType matches its subclass.
				PrimaryPowerBttn activePower = (PrimaryPowerBttn)(object)(PowerBttn)(object)array[p];
				if (activePower.powerType == pO.primary)
				{
					((PowerBttn)activePower).SetSelected();
				}
				break;
			}
			case generalPowerType.Defensive:
			{
				DefensivePowerBttn activePowerD = (DefensivePowerBttn)(object)(PowerBttn)(object)array[p];
				if (activePowerD.powerType == pO.defense && PlayerData.checkPower(((PowerBttn)(object)array[p]).powerNumber) > 0)
				{
					((PowerBttn)activePowerD).SetCursor();
				}
				break;
			}
			case generalPowerType.Special:
			{
				SpecialPowerBttn activePowerS = (SpecialPowerBttn)(object)(PowerBttn)(object)array[p];
				if (activePowerS.powerType == pO.special && PlayerData.checkPower(((PowerBttn)(object)array[p]).powerNumber) > 0)
				{
					((PowerBttn)activePowerS).SetCursor();
				}
				break;
			}
			}
			p = checked(p + 1);
		}
	}
}
