using UnityEngine;
using System.Collections;

public class TimeSpecialPower : BaseSpecialPower {

	// Time for the effect to happen
	public float rechargeTime = 10;
	public float effectDuration = 10;

	// Game object that caused the attack
	public GameObject attack;

	public override void Start () {
		buttonTextureName = "power_stop";

		base.Start();
	}

	public void Update () {

	}

	public override void Activate () { // Activate the power
		// The counter covers both the slowed phase and the recharge, so with defaults it runs 10 +
		// 10 = 20.
		powerController.specialAttackCounter = rechargeTime + effectDuration;
		StartCoroutine(ActivateTimeStop ());
	}

	//---- this effect will, for a certain amount, slow time
	public IEnumerator ActivateTimeStop () {

		inUse = true;
		isPowerActive = true;

		player.SendMessage ("disableSpecialButton");

		animation.Play ("fly_hover");

		Time.timeScale = 0.1f;

		// Call effect on renderer
		gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();

		// WaitForSeconds is scaled by timeScale, so scaling the wait by 0.1 makes it last about
		// effectDuration real seconds, 10 by default.
		yield return new WaitForSeconds (effectDuration * Time.timeScale);
		// Call effect to stop
		gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();

		RemoveAttack (); // Remove the attack

		animation.Blend ("fly_hover", 0);
		// Time stays slowed until this line; any other code that sets timeScale in between changes
		// how long the wait lasts.
		Time.timeScale = 1;

		isPowerActive = false;

		// Recharge starts only after time is back to normal, so it runs in ordinary game seconds.
		yield return new WaitForSeconds (rechargeTime);

		player.SendMessage ("enableSpecialButton");

		inUse = false;

	}

	/// <summary>
	/// Clears both flags and restores timeScale, but the running coroutine is not stopped here.
	/// </summary>
	public override void CancelPowerAndReset () {

		// Stop the attack

		isPowerActive = false;
		inUse = false;

		// Animation to idle
		animation.Blend ("fly_hover", 0);
		Time.timeScale = 1;

		// Call effect to stop
		gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();

		RemoveAttack ();
	}

	// Method to remove the attack from the game
	public void RemoveAttack () {
		if (GameManager.multiplayer) {
			if (attack != null) {
				// RPCs are buffered against the view, so they are removed before the object is
				// destroyed across the network.
				Network.RemoveRPCs (attack.networkView.viewID); // Remove every RPC calls relative to this object
				Network.Destroy (attack); // Destroy the object
			}
		} else { // if not then simply destroy the object
			if (attack != null)
				Destroy (attack); // Destroy the object
		}
	}
}
