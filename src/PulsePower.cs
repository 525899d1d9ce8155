/*
 * Fires a one-second defensive pulse: Activate starts PulseAttack, which plays the sound and
 * animation, spawns a Pulse parented to the player, glows for 0.3 seconds and re-enables the
 * defense button after a further 0.7 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PulsePower : BaseDefensePower 
{
	public float rechargeTime = 1;
	
	public override void Start ()
	{
		base.Start();
		// Without a player reference, nothing is enabled and the texture name stays unset here.
		if (player != null)
		{
			buttonTextureName = "power_pulse";
			player.SendMessage("enableDefenseButton");
		}
	}
	
	public override void Update ()
	{	
	}
	
	public override void Activate ()
	{
		// The 1-second counter matches the 0.3 + 0.7 seconds of waits in PulseAttack.
		powerController.defenseAttackCounter = rechargeTime;
		StartCoroutine(PulseAttack());
	}
	
	public virtual IEnumerator PulseAttack ()
	{
		inUse = true;
		Instantiate (Resources.Load("Sounds/PulseSound"), gameObject.transform.position, gameObject.transform.rotation);
		
		player.SendMessage("disableDefenseButton");
		animation.CrossFadeQueued("attack_burst", 0.1f, QueueMode.PlayNow, PlayMode.StopAll);
		
		GameObject attack = null;
		if (GameManager.multiplayer)
			attack = (GameObject)Network.Instantiate(Resources.Load("Pulse"), gameObject.transform.position, gameObject.transform.rotation, 0);
		else
			attack = (GameObject)Instantiate(Resources.Load("Pulse"), gameObject.transform.position, gameObject.transform.rotation);
		// Parenting the pulse to the player makes it move with the player.
		attack.transform.parent = gameObject.transform;
		PowerMaterialChange mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
		mc.StartUsingPower();
		
		yield return new WaitForSeconds(0.3f);
		mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
		mc.StopUsingPower();
		
		yield return new WaitForSeconds(0.7f);
		player.SendMessage("enableDefenseButton");
		inUse = false;
	}
}
