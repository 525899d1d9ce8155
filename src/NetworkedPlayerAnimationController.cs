/*
 * Chooses a player's locomotion clip from the velocity reported by NetworkPlayerJ rather than from
 * local input, so the same logic serves local and remote players. Start sets up every clip's
 * layer, wrap mode and upper-body mixing once. Update then compares the movement direction with
 * the facing direction each frame, picks strafe, back-up, run, walk or idle, scales that clip's
 * speed, and cross-fades to it. Attack and status clips sit on higher layers, so they play over
 * whatever movement clip Update picks.
 */
using UnityEngine;

[System.Serializable]
public class NetworkedPlayerAnimationController : MonoBehaviour {

	public float runSpeedScale = 1.0f;
	public float walkSpeedScale = 1.0f;

	public PlayerControl playerController;
	public NetworkPlayerJ networkController;
	public CharacterController characterController;
	public FootSteps footsteps;

	/// <summary>
	/// Ribs bone. Clips given it as a mixing transform animate only that bone and its children, so
	/// attacks move the upper body while the legs keep walking.
	/// </summary>
	private Transform mixTransform;
	public string activeMoveAnimation;
	/// <summary>
	/// These are degrees, not radians: 45, 135, 225 and 315.
	/// </summary>
	public float piOv4 = 45;
	public float pi3Ov4 = 45 * 3;
	public float pi5Ov4 = 45 * 5;
	public float pi7Ov4 = 45 * 7;

	public Vector3 movementVector;
	public Vector3 attackVector;
	public float moveAttackAngle;
	public float currentSpeed;
	
public void Start () {
	
	
	playerController = (PlayerControl)GetComponent(typeof(PlayerControl));
	characterController = (CharacterController)GetComponent(typeof(CharacterController));
	networkController = (NetworkPlayerJ)GetComponent(typeof(NetworkPlayerJ));
	
	mixTransform = this.gameObject.transform.Find("christian/ribs");
	
	animation.wrapMode = WrapMode.Loop;
	
	//attack animations
	animation["fly_hover"].layer = 1;
	// Higher layers override lower ones. Idle is -2, movement -1, attacks and status 0, flight and
	// poses 1, networked attacks 2.
	animation["fly_takeoff"].layer = 1;
	animation["fly_land"].layer = 1;
	animation["fly_takeoff"].wrapMode = WrapMode.Once;
	
	//move animations
	animation["run_forward"].layer = -1;
	animation["walk_forward"].layer = -1;
	animation["back_up"].layer = -1;
	animation["walk_left"].layer = -1;
	animation["walk_right"].layer = -1;
	

	
	//idle
	animation["idle_c"].layer = -2;

	//attacks
	animation["attack_melee"].layer = 0;
	animation["attack_sustained"].layer = 0;
	animation["attack_burst"].layer = 0;
	animation["attack_burst"].wrapMode = WrapMode.Once;
	animation["attack_melee"].wrapMode = WrapMode.Loop;
	animation["attack_still"].layer = 0;
	animation["telekinesis_lift"].layer = 0;
	animation["telekinesis_throw"].layer = 0;
	
	//networked attacks
	animation["attack_sustainedNetworked"].layer = 2;
	// These play once, so they keep showing only while HandSync or ElectricPowerSync keep calling
	// Play on this player each frame.
	animation["attack_sustainedNetworked"].wrapMode = WrapMode.Once;
	animation["attack_meleeNetworked"].layer = 2;
	animation["attack_meleeNetworked"].wrapMode = WrapMode.Once;
	
	animation["get_orb"].layer = 1;
	animation["get_orb"].wrapMode = WrapMode.ClampForever;
	animation["victory_pose"].layer = 1;
	animation["victory_pose"].wrapMode = WrapMode.ClampForever;
	
	
	// status
	animation["die"].layer = 0;
	animation["get_hit1"].layer = 0;
	animation["get_hit2"].layer = 0;
	animation["get_hit1"].wrapMode = WrapMode.Once;
	animation["get_hit2"].wrapMode = WrapMode.Once;
	
	// only fly attacks and start animations will use the rest of the character
	animation["get_hit1"].AddMixingTransform (mixTransform);
	animation["get_hit2"].AddMixingTransform (mixTransform);
	
	animation["attack_burst"].AddMixingTransform (mixTransform);
	animation["attack_still"].AddMixingTransform (mixTransform);
	animation["attack_sustained"].AddMixingTransform (mixTransform);
	animation["attack_stretch"].AddMixingTransform (mixTransform);
	animation["telekinesis_lift"].AddMixingTransform (mixTransform);
	animation["telekinesis_throw"].AddMixingTransform (mixTransform);
	animation["attack_melee"].AddMixingTransform (mixTransform);
	animation["attack_sustainedNetworked"].AddMixingTransform(mixTransform);
	animation["attack_meleeNetworked"].AddMixingTransform (mixTransform);
	
	animation["die"].wrapMode = WrapMode.ClampForever;
	
	// Setup the animation times
	animation.SyncLayer(-1);
	
	// These come after the earlier wrap-mode lines, so they are the ones in effect: melee plays
	// once and sustained loops.
	animation["attack_melee"].wrapMode = WrapMode.Once;
	animation["attack_sustained"].wrapMode = WrapMode.Loop;
	
	animation["attack_melee"].AddMixingTransform (mixTransform);
	animation["attack_sustained"].AddMixingTransform (mixTransform);
	
	
	// Stop and play the idle animation
	animation.Stop("attack_melee");
	animation.Stop("attack_meleeNetworked");
	animation.Stop();
	// Stop clears every running clip first, so the character starts in idle alone.
	animation.Play("idle_c");
	
	activeMoveAnimation = "run_forward";
	footsteps = (FootSteps)this.gameObject.GetComponentInChildren(typeof(FootSteps));
}
	
// Update is called once per frame
public void Update () {
	
	// Velocity comes from the network component, so remote copies animate from the speed they
	// receive.
	movementVector = networkController.velocity;
	attackVector = transform.forward;
	currentSpeed = networkController.velocity.magnitude ; // may need a raycast to get this right?

	// This is reset every frame and only the run and walk branches would raise it. A FootSteps
	// component must exist among the children.
	footsteps.SetSpeed(0);
	
	// At or below 0.01 the player counts as standing, which avoids flicker from tiny drift.
	if (currentSpeed > 0.01f) {
		
		// Vector3.Angle is unsigned and lies between 0 and 180, so a separate step below finds the
		// side.
		moveAttackAngle = Vector3.Angle(attackVector,movementVector) ;	
		
		// Between 45 and 135 degrees inclusive the player moves sideways.
		if ((moveAttackAngle >= (piOv4)) && (moveAttackAngle  <= (pi3Ov4))) {
			//walk_left and right
			
			var forwardAngle = Mathf.Atan2(movementVector.x ,movementVector.z) * Mathf.Rad2Deg;
			var attackAngle = Mathf.Atan2(attackVector.x,attackVector.z) * Mathf.Rad2Deg;
		    // Atan2(x, z) gives each heading about Y. For example, moving along +x (90) while
		    // facing +z (0) gives DeltaAngle(90, 0) = -90, so walk_right.
		    var angleDiff = Mathf.DeltaAngle(forwardAngle, attackAngle);
		    
		    if (angleDiff >= 0) { // get the rotation direction (cos is always positive)
		      activeMoveAnimation = "walk_left";    
		    }
		    else
		      activeMoveAnimation = "walk_right";
		    
		    // With currentSpeed 6 and speed 8, this gives 1.5 × 6 / 8 = 1.125.
		    animation[activeMoveAnimation].normalizedSpeed = 1.5f * (currentSpeed /  playerController.speed );
		    
		}
		else if ((moveAttackAngle > (pi3Ov4)) && (moveAttackAngle <= (pi5Ov4))) {
		//move back_up
			activeMoveAnimation = "back_up";
			// Above 135 the player moves backwards. The angle never exceeds 180, so the 225 bound
			// never rejects anything.
			animation[activeMoveAnimation].normalizedSpeed = 1.5f * (currentSpeed /  playerController.speed);
		} else if (moveAttackAngle < (piOv4)) {
			// Above walkSpeed the player runs at speed × 1.6 relative to the full speed, and the
			// walk clip is faded to zero weight.
			if (currentSpeed > playerController.walkSpeed) {
				activeMoveAnimation = "run_forward";			
				animation[activeMoveAnimation].normalizedSpeed = currentSpeed /  playerController.speed * 1.6f;
				animation.Blend("walk_forward", 0);
			}
			else {
				// Blending to weight 0 fades a clip out instead of stopping it at once.
				animation.Blend("idle_c", 0);
				activeMoveAnimation = "walk_forward";			
				animation[activeMoveAnimation].normalizedSpeed = currentSpeed /  playerController.walkSpeed ; 
			}
		}
		
		// The cross-fade targets whichever move clip was chosen.
		animation.CrossFade(activeMoveAnimation);
		
	} else {
		// Fades out the last movement clip, which stays stored, so idle takes over.
		animation.Blend(activeMoveAnimation, 0);
		animation.Play("idle_c");
	}
}

public void LateUpdate() {
}

}
