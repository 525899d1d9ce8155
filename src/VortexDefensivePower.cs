/*
 * A defense power that spawns a vortex at the player. Activate sets the defense cooldown and
 * starts PulseAttack. PulseAttack plays a sound and the burst animation, and creates the Vortex
 * prefab, networked in multiplayer. It then shows the material effect for four seconds and keeps
 * the defense button off for nine seconds in all.
 */
using UnityEngine;
using System.Collections;

public class VortexDefensivePower : BaseDefensePower {

	// Time for pulses to happen
	public float rechargeTime = 1;

	public override void Start () {

		base.Start ();

		if (player != null) {

			buttonTextureName = "power_vortex";

			// Re-Activate button
			player.SendMessage ("enableDefenseButton");
		}
	}

	public void Update () {

	}

	public override void Activate () {

		powerController.defenseAttackCounter = rechargeTime;

		StartCoroutine (PulseAttack());
	}


	public IEnumerator PulseAttack () {

		inUse = true;

		// Play sound
		Instantiate (Resources.Load ("Sounds/VortexSound"), gameObject.transform.position, gameObject.transform.rotation);

		//----
		// Prepare player
		//----
		player.SendMessage ("disableDefenseButton");
		animation.CrossFadeQueued ("attack_burst", 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);

		//----
		// Particle attack
		//----

		GameObject attack = null;
			if (GameManager.multiplayer) {
				// The last argument is the network group the vortex is instantiated in.
				attack = (GameObject)Network.Instantiate (Resources.Load ("Powers/Vortex"), gameObject.transform.position, gameObject.transform.rotation, 1);
			} else { // Offline
				attack = (GameObject)Instantiate (Resources.Load ("Powers/Vortex"), gameObject.transform.position, gameObject.transform.rotation);
			}

		// Call effect on renderer
		gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();

		// The material effect lasts four seconds here, much longer than the 0.3 seconds used by
		// the wave and tornado powers.
		yield return new WaitForSeconds (4);

		// Call effect to stop
		gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();

		// These five seconds follow the first four, so the button returns nine seconds after
		// activation.
		yield return new WaitForSeconds (5);

		player.SendMessage ("enableDefenseButton");

		inUse = false;
	}
}
