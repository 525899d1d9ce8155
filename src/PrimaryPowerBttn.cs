/*
 * Primary power button; sets its general type before the base setup.
 */
using System;

[Serializable]
public class PrimaryPowerBttn : PowerBttn
{
	public primaryPowers powerType;

	public override void Start()
	{
		generalType = generalPowerType.Primary;
		base.Start();
	}
}
