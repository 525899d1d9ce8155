/*
 * A defense power that fires a tornado. Activate sets the controller's defense cooldown and starts
 * Attack. Attack plays a sound and the burst animation, and spawns the tornado one unit above the
 * player, over the network in multiplayer. It then runs the material effect for 0.3 seconds and
 * turns the defense button back on after another 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

public class TornadoPower : BaseDefensePower {

	// Time for pulses to happen
	public float rechargeTime = 1;

	public override void Start () {

		base.Start ();

		// The button texture and the re-enable message only apply after base.Start, and only when
		// a player was found.
		if (player != null) {

			buttonTextureName = "power_tornado";

			// Re-Activate button
			player.SendMessage ("enableDefenseButton");

		}

	}

	public void Update () {

	}

	public override void Activate () {

		powerController.defenseAttackCounter = rechargeTime;

		StartCoroutine (Attack ());
	}


	public IEnumerator Attack () {

		inUse = true;

		// Play sound
		Instantiate (Resources.Load ("Sounds/TornadoSound"), gameObject.transform.position, gameObject.transform.rotation);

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
			attack = (GameObject)Network.Instantiate (Resources.Load ("Powers/TornadoPlayerPower"), gameObject.transform.position + new Vector3(0, 1, 0), gameObject.transform.rotation, 1);
		} else { // Offline
			attack = (GameObject)Instantiate (Resources.Load ("Powers/TornadoPlayerPower"), gameObject.transform.position + new Vector3(0, 1, 0), gameObject.transform.rotation);
		}

		// The tornado spawns overlapping the caster, so its collider is told to ignore the
		// caster's own collider.
		Physics.IgnoreCollision (attack.collider, gameObject.collider); // Self damage immunity

		// Call effect on renderer
		gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();

		yield return new WaitForSeconds (0.3f);

		// Call effect to stop
		gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();

		yield return new WaitForSeconds (0.7f);

		// The button comes back one second after activation, which matches rechargeTime's default.
		player.SendMessage ("enableDefenseButton");

		inUse = false;

	}
}
