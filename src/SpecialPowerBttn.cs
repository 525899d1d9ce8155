/*
 * Special power button whose optional number label shows PlayerData's value for its powerNumber,
 * updated on every Refresh.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SpecialPowerBttn : PowerBttn
{
	public specialPowers powerType;

	public GameObject number;

	public override void Start()
	{
		generalType = generalPowerType.Special;
		base.Start();
	}

	public override void Refresh()
	{
		base.Refresh();
		CheckNumbers();
	}

	public virtual void CheckNumbers()
	{
		if (number != null)
		{
			int count = PlayerData.checkPower(powerNumber);
			number.guiText.text = count.ToString();
		}
	}
}
