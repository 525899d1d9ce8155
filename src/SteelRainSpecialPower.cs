/*
 * Runs a consumable steel-rain power whose remaining uses come from PlayerData.checkPower(20) and
 * are shown on the player's special button. Start finds the button's number text, fills it, and
 * hides it until the shared cooldown counter runs out. Activate works only while uses remain: it
 * spends one through PlayerData, refreshes the count, sets the counter and starts ActivateRain.
 * ActivateRain spawns a SteelRainPower object and keeps the number hidden through the effect and
 * recharge.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SteelRainSpecialPower : BaseSpecialPower {

//recharge and cast time
public	 float rechargeTime = 2.0f;
public	 float effectDuration = 5.0f;

public	 GameObject attack;
public	 GameObject button;
public	 GameObject numText;
public	 int numRemaining;

public	void Start () {
	buttonTextureName = "power_steelrain";
	base.Start();
	StartCoroutine(GetAndActivateNumber());
}


public	IEnumerator GetAndActivateNumber () {
	// Without a player none of the button fields are filled, so numText stays unset.
	if (player != null)
	{				
		button = (player.GetComponent(typeof(PlayerAttackController)) as PlayerAttackController).specialPowerBttn;
				numText = (button.GetComponent(typeof(SpecialButton)) as SpecialButton).numberText;
		
		numRemaining = PlayerData.checkPower(20);
		
			numText.active = false;
			
			numText.guiText.text = numRemaining.ToString();

			// The counter is read once here. If it is 7 at startup, the number reappears after 7
			// seconds. Otherwise it shows at once.
			if (powerController.specialAttackCounter > 0)
			{
				yield return new WaitForSeconds(powerController.specialAttackCounter);
				numText.active = true;
			}
			else
				numText.active = true;

	}
}

public void Update () 
{

}

public	override void Activate ()
{

	// With no uses left Activate does nothing: the counter is not set and no coroutine starts.
	if (numRemaining > 0)
	{
		//Use the power
		PlayerData.UseConsumablePower(20);
		numRemaining = PlayerData.checkPower(20);
		numText.guiText.text = numRemaining.ToString();
		// With the defaults the counter is 2 + 5 = 7 seconds, matching ActivateRain's two waits.
		powerController.specialAttackCounter = rechargeTime + effectDuration;
		
		StartCoroutine(ActivateRain());
	}
}

public	IEnumerator ActivateRain()
{
inUse = true;
isPowerActive = true;
player.SendMessage("disableSpecialButton");
numText.active = false;
animation.CrossFadeQueued ("telekinesis_lift",0.1f,QueueMode.PlayNow);
	// Group 1 is used for the networked rain object.
	if ( GameManager.multiplayer )
		attack = (GameObject)Network.Instantiate(Resources.Load("Powers/SteelRainPower"),gameObject.transform.position, gameObject.transform.rotation, 1);
	else									
		attack = (GameObject)Instantiate(Resources.Load("Powers/SteelRainPower"),gameObject.transform.position, gameObject.transform.rotation);
	
	gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();
	
	yield return new WaitForSeconds(effectDuration);
	
	gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
	
	isPowerActive = false;
	yield return new WaitForSeconds(rechargeTime);

	player.SendMessage("enableSpecialButton");

	// The number returns only after the full effect and recharge, together with the special
	// button.
	numText.active = true;
	inUse = false;

}

public	override void CancelPowerAndReset(){
	if (numText != null)
		numText.active = false;
	inUse = false;
	isPowerActive = false;
	gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
}

public	void RemoveAttack(){
	if (GameManager.multiplayer) {
		if(attack != null) {
			Network.RemoveRPCs(attack.networkView.viewID);
			Network.Destroy(attack);
		}
	} else {
		if(attack != null)
			Destroy(attack);
	}
}
}
