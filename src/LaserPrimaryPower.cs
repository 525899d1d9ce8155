/*
 * Runs the held laser attack: each Attack call either creates a beam attached to this object, with
 * its sound as a child, or ages the current one. Once the beam's one second of summed frame time
 * runs out it is destroyed, so a later call while still held spawns a fresh beam. NoAttack removes
 * the beam on release and CleanUp removes it outright, in single or multiplayer mode.
 */
using UnityEngine;

[System.Serializable]
public class LaserPrimaryPower : BasePrimaryPower {
	public PlayerControl playerController;
	public float newBoltCount;			//duration of current attack
	
	private GameObject attackSound;

	private GameObject laserAttack;
	
	public Vector3 laserTouchPoint;

	
	public override void Start () {
		
		buttonTextureName = "power_laser_joystick";	
		
		touchDependant = false;								//whether to use touch on a button to Attack
	
	}
	
	public override void Update () {
		// Find playercontroller on first update
		if (playerController == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
				playerController = (PlayerControl)player.GetComponent(typeof(PlayerControl));
		}
	}
	
	public override void Activate () {
	
	}
	
	public override void Attack () {		
		inUse = true;
		// Destroyed objects compare equal to null, so this branch also runs after RemoveAttack.
		if (laserAttack == null) {									//if no attack exists, create it
			newBoltCount = 1;
			if (GameManager.multiplayer) {
				laserAttack = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkLaserBeam"), gameObject.transform.position, gameObject.transform.rotation, 0);
			} else {
				laserAttack = (GameObject) Instantiate(Resources.Load("Powers/LaserBeam"), gameObject.transform.position, gameObject.transform.rotation);
			}
			// The sound is a child of the beam, so it goes with it and is remade with the next
			// beam.
			if (attackSound == null) {
				attackSound = (GameObject)Instantiate(Resources.Load("Sounds/LaserSound"), Vector3.zero, gameObject.transform.rotation);
				attackSound.transform.parent = laserAttack.transform;
				attackSound.transform.localPosition = Vector3.zero;
			}
			laserAttack.SendMessage("Attach", gameObject);
			
			
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
		}
		else {											//if attack exists, countdown until destroyed
			// At 60 frames per second deltaTime is about 0.0167, so the count passes 0 after about
			// 60 calls.
			newBoltCount = newBoltCount - Time.deltaTime;
			if (newBoltCount < 0)
				RemoveAttack();
			
		}
		animation.CrossFade("attack_still");  
	}
	public override void NoAttack () {
		inUse = false;
		animation.Blend("attack_still", 0);

		if (laserAttack != null) {						//when trigger released, remove attack
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
			RemoveAttack();
		}
	}
	
	public override void CleanUp () {
		
		RemoveAttack();
	}
	
	public override void RemoveAttack () {			//shorthand destruction method
		if (GameManager.multiplayer) {
			if (laserAttack != null) {
				// Buffered RPCs for the beam's view are dropped before it is destroyed across the
				// network.
				Network.RemoveRPCs(laserAttack.networkView.viewID);
				Network.Destroy(laserAttack);	
			} 
		} else {
			if (laserAttack != null)
				Destroy(laserAttack);
		}
	}
	
	
	
}
