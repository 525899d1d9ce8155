/*
 * Hides the player's mesh and sets the shared PlayerStats.Invisible flag for effectDuration
 * seconds, then keeps the special button off for rechargeTime more. Activate loads the shared
 * recharge counter with both spans and starts ActivateTimeStop, which runs the whole sequence.
 * CancelPowerAndReset shows the mesh and clears the flag at once.
 */
using UnityEngine; 
using System.Collections;

[System.Serializable]
public class InvisibilitySpecialPower : BaseSpecialPower {
	
	public float rechargeTime = 10f;
	public float effectDuration = 10f;

	public GameObject attack;

	
	public override void Start () {
		buttonTextureName = "power_invisible";
		base.Start();
	}
	
	public override void Update () {
	}
	public override void Activate () {
		// With the defaults the counter becomes 10 + 10 = 20.
		powerController.specialAttackCounter = rechargeTime + effectDuration;
		StartCoroutine(ActivateTimeStop());
	}
	
	public virtual IEnumerator ActivateTimeStop () {
		inUse = true;  
		isPowerActive = true;

		Instantiate(Resources.Load("Sounds/StealthSound"), gameObject.transform.position, gameObject.transform.rotation);

		player.SendMessage("disableSpecialButton");
		animation.CrossFadeQueued("attack_burst", 0.1f, QueueMode.PlayNow);
		player.transform.FindChild("christian_mesh1").gameObject.renderer.enabled=false;
			
		// The flag is static, so every reader of PlayerStats.Invisible sees it, not only this
		// player.
		PlayerStats.Invisible = true;
		
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
		yield return new WaitForSeconds(effectDuration);
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
		RemoveAttack();
		player.transform.FindChild("christian_mesh1").gameObject.renderer.enabled=true;
		PlayerStats.Invisible = false;
		isPowerActive = false;
		// The button stays off through this wait, after the player is visible again.
		yield return new WaitForSeconds(rechargeTime);
		player.SendMessage("enableSpecialButton");
		inUse = false;
		
	}
	
	public override void CancelPowerAndReset() {
		inUse = false;
		isPowerActive = false;
		player.transform.FindChild("christian_mesh1").gameObject.renderer.enabled=true;
		PlayerStats.Invisible = false;
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
		RemoveAttack();
	}
	
	public override void RemoveAttack () {
		if (GameManager.multiplayer) {
			if (attack != null) {
				Network.RemoveRPCs(attack.networkView.viewID);
				Network.Destroy(attack);
			}
		}
		else {
			if (attack != null)
				Destroy(attack);
		}
	}
}
