/*
 * Runs a timed speed boost on the player, followed by a cooldown. Activate sets the shared
 * powerController counter and starts ActivateSpeed. ActivateSpeed marks the power in use and
 * active, spawns a trail and a sound, disables the special button and sends SpeedBoost. After
 * effectDuration it restores speed and removes the trail, and after rechargeTime it re-enables the
 * button. CancelPowerAndReset clears the same state at once.
 */
using UnityEngine;
using System.Collections;

//the Script
[System.Serializable]
public class SpeedSpecialPower : BaseSpecialPower {

//recharge and cast time
public	 float rechargeTime = 5.0f;
public	 float effectDuration = 5.0f;

public	 GameObject attack;

public	void Start () {
	buttonTextureName = "power_speed";
	base.Start();
}

public	void Update () 
{

}

public	override void Activate ()
{
	// The counter covers both phases, so with the defaults it is 5 + 5 = 10 seconds, the same span
	// for which ActivateSpeed keeps inUse set.
	powerController.specialAttackCounter = rechargeTime + effectDuration;
	StartCoroutine(ActivateSpeed());
}

public	IEnumerator ActivateSpeed()
{
inUse = true;
isPowerActive = true;
SpawnEmitter();
player.SendMessage("disableSpecialButton");
player.SendMessage("SpeedBoost");
gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();

	yield return new WaitForSeconds(effectDuration);

	gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
	player.SendMessage("SpeedNormal");
	RemoveAttack();
	
	// isPowerActive drops when the effect ends, but inUse stays set until the recharge wait is
	// over.
	isPowerActive = false;
	yield return new WaitForSeconds(rechargeTime);
	player.SendMessage("enableSpecialButton");
	inUse = false;

}

public	override void CancelPowerAndReset(){
	inUse = false;
	isPowerActive = false;
	if (player != null)
		player.SendMessage("SpeedNormal");
	gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
	RemoveAttack();
}

public	void SpawnEmitter () {

	// In multiplayer the trail is created through Network.Instantiate so that other peers see it,
	// and RemoveAttack must then tear it down the same way.
	if ( GameManager.multiplayer )
		attack = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkSpeedTrail"),
        	                      Vector3.zero,
        	                      Quaternion.identity, 
        	                      0);
	else
		attack = (GameObject)Instantiate(Resources.Load("Emitters/SpeedTrail"),
        	                      Vector3.zero,
        	                      Quaternion.identity);
	
	Instantiate(Resources.Load("Sounds/SpeedSound"),gameObject.transform.position,gameObject.transform.rotation);
}

public	void RemoveAttack(){
	if (GameManager.multiplayer) {
		if(attack != null) {
			// Buffered RPCs under the trail's view ID are dropped before the network destroy.
			Network.RemoveRPCs(attack.networkView.viewID);
			Network.Destroy(attack);
		}
	} else {
		if(attack != null)
			Destroy(attack);
	}
}
}
