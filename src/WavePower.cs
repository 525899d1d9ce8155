/*
 * A defense power that emits a wave. Activate sets the defense cooldown and starts PulseAttack.
 * PulseAttack plays a sound and the burst animation, and spawns the Wave prefab, over the network
 * in multiplayer. It attaches the wave to the player, flashes the material effect for 0.3 seconds
 * and re-enables the button after one second.
 */
using UnityEngine;
using System.Collections;

public class WavePower : BaseDefensePower {

	// Time for pulses to happen
	public float rechargeTime = 1;

	public override void Start () {

		base.Start ();

		if (player != null) {

			buttonTextureName = "power_wave";

			// Re-Activate button
			player.SendMessage ("enableDefenseButton");

		}
	}

	public void Update () {

	}

	public override void Activate () {

		powerController.defenseAttackCounter = rechargeTime;

		StartCoroutine (PulseAttack ());
	}

	public IEnumerator PulseAttack () {

		inUse = true;

		// Play wave sound
		Instantiate (Resources.Load ("Sounds/WaveSound"), gameObject.transform.position, gameObject.transform.rotation);

		//----
		// Prepare player
		//----
		player.SendMessage ("disableDefenseButton");
		animation.CrossFadeQueued ("attack_burst", 0.1f, QueueMode.PlayNow, PlayMode.StopSameLayer);

		//----
		// Pulse attack
		//----

		GameObject attack = null;
		if (GameManager.multiplayer) {
			// The prefab is loaded from the Resources root, while the other powers load theirs
			// from Powers.
			attack = (GameObject)Network.Instantiate (Resources.Load ("Wave"), gameObject.transform.position, gameObject.transform.rotation, 1);
		} else { // Offline
			attack = (GameObject)Instantiate (Resources.Load ("Wave"), gameObject.transform.position, gameObject.transform.rotation);
		}
		// Parenting the wave to the player makes it follow the player as they move.
		attack.transform.parent = gameObject.transform;

		// Call effect on renderer
		gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();

		yield return new WaitForSeconds (0.3f);

		// Call effect to stop
		gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();

		// Together with the 0.3-second wait, this gives the one second that rechargeTime defaults
		// to.
		yield return new WaitForSeconds (0.7f);

		player.SendMessage ("enableDefenseButton");

		inUse = false;
	}
}
