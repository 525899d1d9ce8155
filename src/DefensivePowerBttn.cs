/*
 * Sets the general power type to Defensive before running the base Start.
 */
using UnityEngine;
public class DefensivePowerBttn : PowerBttn {

	public defensivePowers powerType;
	
	public override void Start()
	{
		generalType = generalPowerType.Defensive;
		base.Start();
	}
}
