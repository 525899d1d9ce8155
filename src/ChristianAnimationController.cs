/*
 * Drives the character's legacy Animation component from the PlayerControl on the same object.
 * Each frame, Update compares the movement vector with the aim direction and picks a forward,
 * strafe or back-up clip, or idle. It scales each clip's playback speed by the current speed.
 * Start sets the clip layers, wrap modes and upper-body mixing that this blending relies on. Start
 * also finds playerController and footsteps, which Update reads every frame, so it must run first.
 */
using UnityEngine;

public class ChristianAnimationController : MonoBehaviour {	
	public float runSpeedScale = 1.0f;
	public float walkSpeedScale = 1.0f;
	
	public PlayerControl playerController;
	public FootSteps footsteps;
	
	private Transform mixTransform;
	
	//Movement
	public string activeMoveAnimation;
	
	/// <summary>
	/// These thresholds are in degrees and split the 0–180 result of Vector3.Angle into side, back
	/// and forward sectors.
	/// </summary>
	public float piOv4 = 45;
	public float pi3Ov4 = 45 * 3;
	public float pi5Ov4 = 45 * 5;
	public float pi7Ov4 = 45 * 7;
	
	public float moveAttackAngle;
	
	void Start ()
	{		
		
		playerController = (PlayerControl) GetComponent(typeof(PlayerControl));
		mixTransform = gameObject.transform.Find("christian/ribs");
		// This sets Loop on every clip, and the lines below override it for one-shot and clamped
		// clips.
		animation.wrapMode = WrapMode.Loop;
		
		animation["fly_hover"].layer = 1;
		animation["fly_takeoff"].layer = 1;
		animation["fly_land"].layer = 1;
		animation["fly_takeoff"].wrapMode = WrapMode.Once;
		
		// The locomotion clips sit below layer 0, so the attack and hit clips on layer 0 take
		// weight first, and idle on -2 only gets the weight that is left.
		animation["run_forward"].layer = -1;
		animation["walk_forward"].layer = -1;
		animation["back_up"].layer = -1;
		animation["walk_left"].layer = -1;
		animation["walk_right"].layer = -1;
		animation["idle_c"].layer = -2;
		animation["attack_melee"].layer = 0;
		animation["attack_sustained"].layer = 0;
		animation["attack_burst"].layer = 0;
		animation["attack_burst"].wrapMode = WrapMode.Once;
		animation["attack_melee"].wrapMode = WrapMode.Loop;
		animation["attack_still"].layer = 0;
		
		animation["telekinesis_lift"].layer = 0;
		animation["telekinesis_throw"].layer = 0;
		animation["get_orb"].layer = 1;
		animation["get_orb"].wrapMode = WrapMode.ClampForever;
		
		animation["victory_pose"].layer = 1;
		
		animation["victory_pose"].wrapMode = WrapMode.ClampForever;;
		
		animation["die"].layer = 0;
		animation["get_hit1"].layer = 0;
		animation["get_hit2"].layer = 0;
		animation["get_hit1"].wrapMode = WrapMode.Once;
		animation["get_hit2"].wrapMode = WrapMode.Once;
		// The mixing transform limits these clips to the ribs bone and its children, so the upper
		// body can attack or flinch while the legs keep their locomotion clip.
		animation["get_hit1"].AddMixingTransform(mixTransform);
		animation["get_hit2"].AddMixingTransform(mixTransform);
		animation["attack_burst"].AddMixingTransform(mixTransform);
		animation["attack_still"].AddMixingTransform(mixTransform);
		animation["attack_sustained"].AddMixingTransform(mixTransform);
		animation["attack_stretch"].AddMixingTransform(mixTransform);
		animation["telekinesis_lift"].AddMixingTransform(mixTransform);
		animation["telekinesis_throw"].AddMixingTransform(mixTransform);
		animation["attack_melee"].AddMixingTransform(mixTransform);
		animation["die"].wrapMode = WrapMode.ClampForever;
		// SyncLayer keeps the locomotion clips on one normalized time, so switching between walk,
		// strafe and back-up keeps the stride phase.
		animation.SyncLayer(-1);
		animation["attack_sustained"].wrapMode = WrapMode.Loop;
		
		
		animation.Stop();
		animation.Play("idle_c");
		
		//default forward anim
		activeMoveAnimation = "run_forward";
		
		// Update calls SetSpeed on this every frame, so a FootSteps component must exist under the
		// character.
		footsteps = (FootSteps) gameObject.GetComponentInChildren(typeof(FootSteps));
		
	}
	
	void Update ()
	{ 
		
		
		var movement = playerController.movement;
		
		var attackDir = playerController.attackDir;
		
		var curSpeed = playerController.curSpeed;
		
		// The footstep rate is the fraction of top speed, for example 3 of 6 gives 0.5.
		footsteps.SetSpeed(curSpeed / playerController.speed);
		
		// Determine if tpye of movement
		if (curSpeed > playerController.idleSpeed) {
			
			//Angle between vector is between 0 and 180 always
			moveAttackAngle = Vector3.Angle(attackDir,movement);
			
			if (moveAttackAngle < pi3Ov4  && moveAttackAngle > piOv4 )  	//right or left side 45 135
			{
				
				// Atan2(x, z) gives a heading around Y. DeltaAngle is positive when the aim lies
				// clockwise of the movement. For example, aim +Z at 0 and move -X at -90 give 90,
				// which selects walk_left.
				float moveAngle = Mathf.Atan2(movement.x, movement.z) * Mathf.Rad2Deg;
				float aimAngle = Mathf.Atan2(attackDir.x, attackDir.z) * Mathf.Rad2Deg;
				
				float deltaAngle = Mathf.DeltaAngle(moveAngle, aimAngle);
				
				if (deltaAngle >= 0)
					activeMoveAnimation = "walk_left";
				else
					activeMoveAnimation = "walk_right";
				
				// The strafe speed is 1.5 times the fraction of top speed, for example 4 of 8
				// gives 0.75.
				animation[activeMoveAnimation].normalizedSpeed = 1.5f * (curSpeed/playerController.speed);
				
			}
			else {
				
				// Vector3.Angle never exceeds 180, so any angle above 135 selects back_up.
				if (moveAttackAngle < pi5Ov4 && moveAttackAngle > pi3Ov4) {   //135-225
					activeMoveAnimation = "back_up";
					animation[activeMoveAnimation].normalizedSpeed = 1.5f * (curSpeed/playerController.speed);
					
				}
				else if (moveAttackAngle < piOv4)
				{
					
					// Running scales to top speed times 1.6, and the walk clip is blended down to
					// zero weight.
					if (curSpeed > playerController.walkSpeed) {
						activeMoveAnimation = "run_forward";
						animation[activeMoveAnimation].normalizedSpeed = (curSpeed/playerController.speed)*1.6f;
						animation.Blend("walk_forward", 0.0f);
					} else {
						// Walking fades idle to zero and scales to walkSpeed, for example 1 of 2
						// gives half speed.
						animation.Blend("idle_c", 0.0f);
						activeMoveAnimation = "walk_forward";
						animation[activeMoveAnimation].normalizedSpeed = (curSpeed/playerController.walkSpeed);
					}
				}
			}
			
			// At exactly 45 or 135 degrees no branch above matches, so the previous clip is faded
			// in again.
			animation.CrossFade(activeMoveAnimation);
		} else {
			animation.Blend(activeMoveAnimation, 0.0f);
			animation.Play("idle_c");
		}
		
	}
	
	void LateUpdate ()
	{
		
	}
}
