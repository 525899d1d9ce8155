/*
 * Runs the claw melee power while its button is held. The first held frame spawns the claw effect,
 * networked in multiplayer, with a sound parented to it, and later frames run a countdown that
 * removes it. NoAttack and CleanUp end the effect through RemoveAttack, which destroys it locally
 * or over the network.
 */
using UnityEngine;

public class ClawPrimaryPower : BasePrimaryPower {
	public 	float newAttackCount;
	private GameObject attackSound;
	private GameObject attackObject;
	
	override public void Start(){
		buttonTextureName = "power_claw_joystick";
		touchDependant = false;
	}
	
	override public void Update(){
	}
		
	override public void Activate(){
	}
	
	/// <summary>
	/// Called every frame the button is held: the first call spawns the claw effect, later calls
	/// count the 10-second limit down and remove it once the limit passes; NoAttack (the button let
	/// go) resets the count for the next press.
	/// </summary>
	override public void Attack (){
		inUse = true;
		// The count >= 0 guard is what stops a respawn: after the countdown removes the effect the
		// count is negative, so further held frames only decrement it until NoAttack sets it back
		// to 0.
		if(!attackObject && newAttackCount >= 0) {
			newAttackCount = 10;
			if(GameManager.multiplayer)attackObject = Network.Instantiate(Resources.Load("Network/NetworkClawPower"),gameObject.transform.position, gameObject.transform.rotation,0) as GameObject;
			else attackObject = Instantiate(Resources.Load("Powers/ClawPower"),gameObject.transform.position, gameObject.transform.rotation) as GameObject;
			// The sound is a child of the effect, so it goes when the effect is destroyed, and
			// this check then makes a new one for the next spawn.
			if(!attackSound){
				attackSound = Instantiate(Resources.Load("Sounds/ClawSound"),Vector3.zero, gameObject.transform.rotation) as GameObject;
				attackSound.transform.parent = attackObject.transform;
				attackSound.transform.localPosition = Vector3.zero;
			}
			
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
			
		} else {
			newAttackCount -= Time.deltaTime;
			if(newAttackCount < 0){
				((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
				RemoveAttack();
			}
		}
		animation.CrossFade("attack_melee");
	}

	override public void NoAttack(){
		inUse = false; 
		newAttackCount = 0;
        animation.Blend("attack_melee", 0);
        if(attackObject) {
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
			RemoveAttack();
		}
	}

	override public void CleanUp () { 
		RemoveAttack();
		if(attackSound)Destroy(attackSound);
	}
	
	override public void RemoveAttack () {
		if(attackObject){
			if(GameManager.multiplayer){
				// Every peer is told to run Remove first, then the view's buffered calls are
				// cleared so players joining later do not recreate the effect.
				attackObject.networkView.RPC("Remove",RPCMode.All);
				Network.RemoveRPCs(attackObject.networkView.viewID);
				Network.Destroy(attackObject);
				
			} else {
				attackObject.SendMessage("Remove");
				Destroy(attackObject);
			}
		}
	}
}
