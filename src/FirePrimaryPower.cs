/*
 * Runs the fire beam power while its button is held. Attack spawns the beam once, hands it the
 * player's palm bone through an Attach message, parents a sound to it, and counts down five
 * seconds. NoAttack, CleanUp and the countdown all end the beam through RemoveAttack, which
 * destroys it locally or over the network.
 */
using UnityEngine;

public class FirePrimaryPower : BasePrimaryPower {
	public 	PlayerControl playerController;
	public	Transform attachTransform;
	public 	float newAttackCount;
	
	private GameObject attackSound;
	private GameObject attackObject;
	public Vector3 laserTouchPoint;
	
	override public void Start(){
		buttonTextureName = "power_fire_joystick";
		touchDependant = false;
	}
	
	override public void Update(){
		// The PlayerControl lookup repeats every frame until a Player-tagged object exists.
		if(!playerController) {
			player = GameObject.FindGameObjectWithTag("Player");
			if(player != null) playerController =player.GetComponent(typeof(PlayerControl)) as PlayerControl;
		}
	}
		
	override public void Activate(){
		if(!playerController) {
			player = GameObject.FindGameObjectWithTag("Player");
			if(player != null) playerController =player.GetComponent(typeof(PlayerControl)) as PlayerControl;
		}
	}

	/// <summary>
	/// Called every frame while held; the fire beam spawns once and is removed after 5 seconds of
	/// holding, until NoAttack (the button let go) resets the count for the next press.
	/// </summary>
	override public void Attack (){
		inUse = true;
		// The count >= 0 guard stops a respawn: once the countdown removes the beam the count is
		// negative, so further held frames only decrement it until NoAttack sets it back to 0.
		if(!attackObject && newAttackCount >= 0) {
			newAttackCount = 5;
			if(GameManager.multiplayer)attackObject = Network.Instantiate(Resources.Load("Network/NetworkFirePower"),gameObject.transform.position, gameObject.transform.rotation,0) as GameObject;
			else attackObject = Instantiate(Resources.Load("Powers/FirePower"),gameObject.transform.position, gameObject.transform.rotation) as GameObject;

			// The palm bone is found on first use and cached for later spawns.
			if (attachTransform == null){
				if (player == null) player = GameObject.FindGameObjectWithTag("Player");
				attachTransform = player.transform.FindChild("christian/ribs/chest/arm_r/forearm_r/hand_r/palm_r");
			}
			// The sound is parented to the beam and destroyed with it, so this check makes a new
			// one on the next spawn.
			if(!attackSound){
				attackSound = Instantiate(Resources.Load("Sounds/FireSound"),Vector3.zero, gameObject.transform.rotation) as GameObject;
				attackSound.transform.parent = attackObject.transform;
				attackSound.transform.localPosition = Vector3.zero;
			}
			
			attackObject.SendMessage("Attach",attachTransform);
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
			
		} else {
			newAttackCount -= Time.deltaTime;
			if(newAttackCount < 0){
				((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
				RemoveAttack();
			}
		}
		animation.CrossFade("attack_still");
	}

	override public void NoAttack(){
		inUse = false; 
		newAttackCount = 0;
        animation.Blend("attack_still", 0);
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
		if(GameManager.multiplayer){
			if(attackObject){
				// Buffered calls for the view are cleared before the network destroy, so players
				// joining later do not recreate the beam.
				Network.RemoveRPCs(attackObject.networkView.viewID);
				Network.Destroy(attackObject);
				
			}
		} else if(attackObject) Destroy(attackObject);
	}
}
