/*
 * Runs the sustained electric power while its button is held. Attack spawns the effect, attaches
 * it to this character by message and plays a sound under it, then counts down a one-second life.
 * NoAttack and CleanUp remove the effect through KillPrefab, either locally or over the network.
 */
using UnityEngine;

public class ElectricPrimaryPower : BasePrimaryPower {
	public	float newBoltCount;

	private GameObject electricAttackSound;
	private GameObject electricAttack;
	
	override public void Start(){
		buttonTextureName = "power_electric_joystick";
	}
	
	override public void Update(){
	}
		
	override public void Activate(){
	}

	override public void Attack (){
		inUse = true;
		// After KillPrefab removes the effect at the end of its second, the next held frame finds
		// it gone and spawns a fresh one, so a held button rebuilds the effect about once a
		// second, each time with a new sound.
		if(!electricAttack) {
			newBoltCount =1;
			if(GameManager.multiplayer)electricAttack = Network.Instantiate(Resources.Load("Network/NetworkElectricPrefab"),gameObject.transform.position, gameObject.transform.rotation,0) as GameObject;
			else electricAttack = Instantiate(Resources.Load("ElectricPrefab"),gameObject.transform.position, gameObject.transform.rotation) as GameObject;
			
			
			electricAttackSound = Instantiate(Resources.Load("Sounds/ElectricitySound"),Vector3.zero, gameObject.transform.rotation) as GameObject;
			electricAttackSound.transform.parent = electricAttack.transform;
			electricAttackSound.transform.localPosition = Vector3.zero;
			
			electricAttack.SendMessage("Attach",gameObject);

			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
			
		} else {
			newBoltCount -= Time.deltaTime;
			if(newBoltCount < 0)KillPrefab();
		}
		animation.CrossFade("attack_sustained");
	}

	override public void NoAttack(){
		inUse = false; 
        animation.Blend("attack_sustained", 0);
        if(electricAttack) {
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
			KillPrefab();
		}
		if(electricAttackSound)Destroy(electricAttackSound);
	}

	override public void CleanUp () { 
		KillPrefab();
		if(electricAttackSound)Destroy(electricAttackSound);
	}
	
	override public void KillPrefab () {
		if(electricAttack){ 
			if(GameManager.multiplayer){
				Network.RemoveRPCs(electricAttack.networkView.viewID);
				Network.Destroy(electricAttack);
			} else Destroy(electricAttack);
		}
	}
}
