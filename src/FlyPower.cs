/*
 * Lifts the player to a set height above its starting point for airTime seconds, then lands and
 * keeps the special button off for flyRechargeTime more. Activate loads the shared recharge
 * counter and starts FlyAnimation, which turns off gravity, spawns an emitter and sets the target
 * height. While isPowerActive is set, Update eases the body toward that height each frame. Land
 * clears the flag, restores gravity, removes the emitter and re-enables the button after the
 * recharge wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlyPower : BaseSpecialPower {
	
	
	public float flyRechargeTime = 5;
	public PlayerStats stats;
	public float airTime = 4;
	public float flyDesY;
	public float flightHeight = 20;
	
	public GameObject emitter;
	
	public override void Start () {
		buttonTextureName = "power_fly";
		base.Start();
		
		// stats is looked up on this object only when player is set, yet FlyAnimation and Land use
		// it without a check.
		if (player != null )
			stats = (PlayerStats)GetComponent(typeof(PlayerStats));
	}
	
	public override void Update () {
		
		if (isPowerActive) {
			// Lerp moves a share of the remaining gap each frame: with deltaTime 0.02 the factor
			// is 0.025, so y 0 heading to 20 rises to 0.5, slowing as it nears.
			float newY = Mathf.Lerp(gameObject.transform.position.y, flyDesY, Time.deltaTime*1.25f);
			Vector3 tempV = gameObject.transform.position;
			tempV.y = newY;
			gameObject.transform.position = tempV;
			
			
			// Ends the flight early once the shared counter set in Activate has dropped below -1.
			if (powerController.specialAttackCounter < -1)
			{
				StartCoroutine(Land());
				inUse = false;
				GameObject.FindWithTag("Player").SendMessage("enableSpecialButton");
			}
		}

	}
	
	public override void Activate()
	{
		// Start the recharge now.
		powerController.specialAttackCounter = flyRechargeTime + airTime;
		StartCoroutine(FlyAnimation());
		
	}
	

	public virtual IEnumerator FlyAnimation () {
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
		player.SendMessage("disableSpecialButton");
		inUse = true;
		
		// Removing any earlier emitter first keeps one emitter per flight.
		DestroyEmitter();
		
		isPowerActive = true;
		SpawnEmitter();
		// With flightHeight 20 and a start height of 3 the target is 23.
		flyDesY = stats.initalPos.y + flightHeight;
		animation.CrossFade("fly_hover");
		
		Instantiate(Resources.Load("Sounds/FlySound"), gameObject.transform.position, gameObject.transform.rotation);
		Instantiate(Resources.Load("DustBlast"), gameObject.transform.position, gameObject.transform.rotation);
		
		inUse = true;
		stats.useGravity = false;
		animation.CrossFade("fly_hover");
		yield return new WaitForSeconds(airTime);
		StartCoroutine(Land());
	}
	
	public virtual IEnumerator Land()
	{
		
		isPowerActive = false;
		animation.Blend("fly_hover", 0);
		animation.CrossFade("fly_land");
		stats.useGravity = true;
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
		yield return new WaitForSeconds(animation["fly_land"].length);
		animation.Blend("fly_land", 0);
		DestroyEmitter();
		
		yield return new WaitForSeconds(flyRechargeTime);
		inUse = false;
		player.SendMessage("enableSpecialButton");
		
	}
	
	public virtual void SpawnEmitter () {
		if (GameManager.multiplayer) {
			emitter = (GameObject) Network.Instantiate(Resources.Load("Network/NetworkFlyEmitter"), Vector3.zero, Quaternion.identity, 0) ;	
		}
		else {
			emitter = (GameObject)Instantiate(Resources.Load("Emitters/FlyEmitter"), Vector3.zero, Quaternion.identity);
		}
	}
	
	public virtual void DestroyEmitter () {
		if (emitter != null) {
			if (GameManager.multiplayer) {
				Network.RemoveRPCs(emitter.networkView.viewID);
				Network.Destroy(emitter);
			}
			else {
				Destroy(emitter);
			}
		}
	}
	
	public override void CancelPowerAndReset() {
		animation.Blend("fly_land", 0);
		animation.Blend("fly_hover", 0);
		inUse = false;
		isPowerActive = false;
		if (stats != null)
			stats.useGravity = true;
		
		((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
		DestroyEmitter();
	}
}
