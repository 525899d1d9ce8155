/*
 * Runs a timed lightning special power: Activate starts a coroutine that spawns the lightning
 * attack, keeps it for effectDuration seconds, removes it, then waits rechargeTime before
 * re-enabling the special button. CancelPowerAndReset and RemoveAttack tear the attack down early,
 * locally or over the network depending on GameManager.multiplayer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightningSpecialPower : BaseSpecialPower 
{
	public float rechargeTime = 10;
	public float effectDuration = 4;
	public GameObject attack;
	
	public override void Start ()
	{
		buttonTextureName = "power_lightning";
		base.Start();
	}
	
	public override void Update ()
	{
	}
	
	public override void Activate ()
	{
		// The counter covers the whole cycle, 10 + 4 = 14 seconds by default, matching the two
		// waits in ActivateBarrier.
		powerController.specialAttackCounter = rechargeTime + effectDuration;
		StartCoroutine(ActivateBarrier());
	}
	
	public virtual IEnumerator ActivateBarrier ()
	{
		inUse = true;
		isPowerActive = true;
		player.SendMessage("disableSpecialButton");
		
		animation.CrossFadeQueued("telekinesis_lift", 0.1f, QueueMode.PlayNow, PlayMode.StopAll);
		
		// In multiplayer the attack is network-instantiated in group 1 so other clients see it;
		// otherwise it is a local instance.
		if (GameManager.multiplayer)
			attack = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkLightningPower"), gameObject.transform.position, gameObject.transform.rotation, 1);
		else
			attack = (GameObject)Instantiate(Resources.Load("Powers/LightningPower"), gameObject.transform.position, gameObject.transform.rotation);
		PowerMaterialChange mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
		mc.StartUsingPower();
		
		yield return new WaitForSeconds(effectDuration);
		mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
		mc.StopUsingPower();
		RemoveAttack();
		isPowerActive = false;
	
		yield return new WaitForSeconds(rechargeTime);
		player.SendMessage("enableSpecialButton");
		inUse = false;
	}
	
	public override void CancelPowerAndReset() {
		isPowerActive = false;
		inUse = false;
		
		PowerMaterialChange mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
		mc.StopUsingPower();
		
		RemoveAttack();
	}
	
	public override void RemoveAttack()
	{
		if (GameManager.multiplayer)
		{
			if (attack != null)
			{
				// Buffered RPCs for the attack's view are removed before the attack is destroyed.
				Network.RemoveRPCs(attack.networkView.viewID);
				Network.Destroy(attack);
			}		
		}
		else
		{
			if (attack != null)
				Destroy(attack);
		}
	}
}
