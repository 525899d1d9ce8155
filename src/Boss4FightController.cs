/*
 * Drives a boss enemy that alternates between fighting the player from one spot and escaping to
 * the farthest waypoint. Start finds the player and the waypoints, then calls Reset to set up
 * animation layers and enter the Attack state. Each frame, Update measures the distance and
 * direction to the player and passes control to UpdateAttack or UpdateRun. Both add velocity to
 * the shared movement vector, which Update finishes with gravity and hands to the
 * CharacterController. Attack counts down to JumpToNewSpot, which switches to Run, and UpdateRun
 * switches back to Attack on arrival. Die runs once and plays the defeat sequence through to
 * loading the next scene.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Boss4FightController : MonoBehaviour
{
	/// <summary>
	/// UpdateAttack backs away at half this speed, and UpdateRun runs at six times it (42 units per
	/// second with the default).
	/// </summary>
	public float moveSpeed = 7;
	public float turnSpeed = 10;
	public float turretTurnSpeed = 5;
	public CharacterController playerCharacterController;
	public GameObject animationPart;
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	public float distToPlayer;
	public Vector3 directionToPlayer;
	public GameObject targetPlayer;
	public PlayerStats playerStats;
	/// <summary>
	/// Chooses which per-frame routine Update runs. Reset and UpdateRun set it to Attack, and
	/// JumpToNewSpot sets it to Run.
	/// </summary>
	public lavaBossState state;
	public bool dead;
	/// <summary>
	/// Spawn height; Update puts the boss back at this y whenever it drops below zero.
	/// </summary>
	public float initialY;
	public Collider bodyCollider;
	public GameObject rightFistCollider;
	public UnityScript.Lang.Array wayPoints;
	public int activeWayPoint;
	public Transform fireballTrans;
	/// <summary>
	/// Below this distance the boss retreats and uses the flamethrower; at or beyond it, it throws
	/// lava balls.
	/// </summary>
	public float MinAttackDist = 20;
	public float attackCounter;
	public bool fireAttacking;
	public float punchDelayCount = 1;
	public Vector3 desiredLaserPosition;
	/// <summary>
	/// Countdown in seconds between lava throws. It starts at zero, so the first frame out of range
	/// throws at once.
	/// </summary>
	public float girderCount;
	/// <summary>
	/// Counts down only while UpdateAttack runs. Random.Range(5, 7) uses the int overload, so it
	/// resets to 5 or 6.
	/// </summary>
	public float jumpTime = 7;
	public GameObject fireAttack;
	public FireCollider fireAttackCollider;
	/// <summary>
	/// False while the escape start animation plays, so UpdateRun only turns; it becomes true once
	/// travel should begin.
	/// </summary>
	public bool movingToNewSpot;
	public Vector3 desiredPosition;
	public Vector2 desiredPositionV2;
	public float escapeHeight = 20;
	/// <summary>
	/// Stops FireGirder coroutines from overlapping, since a new one may be started before the last
	/// one finishes.
	/// </summary>
	public bool firingGirder;
	public float shootForce = 75;
	
	public virtual void  Start (){
		animationPart = gameObject.transform.FindChild("bossfire").gameObject;
		initialY = gameObject.transform.position.y;
		character = (CharacterController)GetComponent(typeof(CharacterController));
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		playerCharacterController = (CharacterController)targetPlayer.GetComponent(typeof(CharacterController));
		playerStats = targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats;
		wayPoints = new UnityScript.Lang.Array();
		Transform supportPointsT = GameObject.FindGameObjectWithTag("BossTarget").transform;
		// Iterating a Transform yields only its direct children.
		foreach (Transform child in supportPointsT) {
			wayPoints.Add(child);
		}
		// Runs after the lookups above because Reset uses animationPart.
		Reset();
	}
	
	public virtual void  Reset (){
		animationPart.animation.wrapMode = WrapMode.Loop;
		// Layers decide priority: idle (-2) loses to movement (-1), which loses to attacks (0),
		// and death (3) overrides everything.
		animationPart.animation["fire_idle"].layer = -2;
		animationPart.animation["fire_die"].layer = 3;
		animationPart.animation["fire_die"].wrapMode = WrapMode.ClampForever;
		animationPart.animation["fire_move_forward"].layer = -1;
		animationPart.animation["fire_move_backward"].layer = -1;
		animationPart.animation["fire_throw_fireballs"].layer = 0;
		animationPart.animation["fire_start_flamethrower"].layer = 0;
		animationPart.animation["fire_sustain_flamethrower"].layer = 0;
		animationPart.animation["fire_sustain_flamethrower"].wrapMode = WrapMode.Loop;
		animationPart.animation["fire_start_escape"].layer = 0;
		animationPart.animation["fire_escape"].layer = 0;
		animationPart.animation["fire_end_escape"].layer = 0;
		animationPart.animation["fire_start_escape"].wrapMode = WrapMode.Once;
		animationPart.animation["fire_escape"].wrapMode = WrapMode.Loop;
		animationPart.animation["fire_end_escape"].wrapMode = WrapMode.Once;
		animationPart.animation["fire_throw_fireballs"].layer = 0;
		animationPart.animation["fire_throw_fireballs"].wrapMode = WrapMode.Once;
		mixTransform = gameObject.transform.Find("bossfire/firewoman/ribs");
		// Mixing transforms limit these attack clips to the ribs subtree, so the legs keep playing
		// the movement clips.
		animationPart.animation["fire_throw_fireballs"].AddMixingTransform(mixTransform);
		animationPart.animation["fire_start_flamethrower"].AddMixingTransform(mixTransform);
		animationPart.animation["fire_sustain_flamethrower"].AddMixingTransform(mixTransform);
		animationPart.animation.Stop();
		animationPart.animation.Play("fire_idle");
		bodyCollider = gameObject.transform.Find("bossfire/firewoman").gameObject.collider;
		rightFistCollider = gameObject.transform.Find("bossfire/firewoman/ribs/chest/arm_r/forearm_r/hand_r/FIRESOURCE_HAND_R").gameObject;
		Instantiate(Resources.Load("Boss/Sounds/Boss4Attack"), transform.position, Quaternion.identity);
		state = lavaBossState.Attack;
		return;
	}
	
	public virtual void  Update (){
		if(dead) return;
		if(playerStats.dead) {
			// While the player is dead, the boss idles and neither moves nor attacks.
			animationPart.animation.Play("fire_idle", PlayMode.StopAll);
		} else {
			if(gameObject.transform.position.y < 0) {
				Vector3 pos = gameObject.transform.position;
				pos.y = initialY;
				gameObject.transform.position = pos;
			}
			// Routines add velocity to this during the frame. Gravity is added after, and
			// multiplying by deltaTime turns velocity into a displacement. For example, 42 units
			// per second at 60 fps moves about 0.7 units horizontally per frame.
			movement = Vector3.zero;
			distToPlayer = Vector3.Distance(gameObject.transform.position, targetPlayer.transform.position);
			directionToPlayer = (targetPlayer.transform.position - transform.position).normalized;
			if(state == lavaBossState.Attack) {
				// A new coroutine starts every frame. It runs immediately up to its first yield,
				// so its movement changes apply to this frame. Only the flamethrower branch waits,
				// and fireAttacking keeps later frames from starting that branch again.
				StartCoroutine_Auto(UpdateAttack());
			} else if(state == lavaBossState.Run) {
				UpdateRun();
			}
			movement += Physics.gravity;
			movement *= Time.deltaTime;
			character.Move(movement);
			return;
		}
	}
	
	public virtual IEnumerator UpdateAttack (){
		jumpTime -= Time.deltaTime;
		if(jumpTime < 0) {
			jumpTime = UnityEngine.Random.Range(5, 7);
			Instantiate(Resources.Load("Boss/Sounds/Boss4Attack"), transform.position, Quaternion.identity);
			StartCoroutine_Auto(JumpToNewSpot());
			yield break;
		}
		// Eases the facing toward the player, then flattens the y component so the boss stays
		// upright.
		transform.forward = Vector3.Lerp(transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
		Vector3 flatForward = transform.forward;
		flatForward.y = 0;
		transform.forward = flatForward;
		if(distToPlayer < MinAttackDist) {
			// Retreats at half speed, 3.5 units per second with the defaults.
			movement -= transform.forward * moveSpeed * 0.5f;
			animationPart.animation.CrossFade("fire_move_backward");
			// A blend weight of zero fades out the opposite movement clip.
			animationPart.animation.Blend("fire_move_forward", 0);
			if(!fireAttacking) {
				fireAttacking = true;
				animationPart.animation.PlayQueued("fire_start_flamethrower", QueueMode.PlayNow, PlayMode.StopSameLayer);
				yield return new WaitForSeconds(animationPart.animation["fire_start_flamethrower"].length);
				// The boss may have died or started escaping during the wait, so it stops before
				// spawning the flame.
				if(dead || state != lavaBossState.Attack) yield break;
				animationPart.animation.PlayQueued("fire_sustain_flamethrower", QueueMode.PlayNow, PlayMode.StopSameLayer);
				// Removes any earlier flame so only one flame object exists at a time.
				if(fireAttack != null) DestroyImmediate(fireAttack);
				if(fireAttack == null) {
					fireAttack = (GameObject)Instantiate(Resources.Load("Powers/BossFirepower"), Vector3.zero, Quaternion.identity);
					fireAttack.SendMessage("Attach", rightFistCollider.transform);
					fireAttackCollider = (FireCollider)fireAttack.GetComponentInChildren(typeof(FireCollider));
					fireAttackCollider.enemy = true;
				}
			}
		} else {
			// Leaving range removes the flame and clears fireAttacking, so the next approach
			// replays the start animation.
			if(fireAttack != null) DestroyImmediate(fireAttack);
			animationPart.animation.Blend("fire_sustain_flamethrower", 0);
			fireAttacking = false;
			animationPart.animation.Blend("fire_move_backward", 0);
			girderCount -= Time.deltaTime;
			if(girderCount < 0) {
				// Throws repeat every 1.5 seconds while the player stays out of range.
				girderCount = 1.5f;
				StartCoroutine_Auto(FireGirder());
			}
		}
	}
	
	public virtual IEnumerator JumpToNewSpot (){
		if(fireAttack != null) DestroyImmediate(fireAttack);
		fireAttacking = false;
		movingToNewSpot = false;
		// Switching state first stops UpdateAttack from running during the escape animation;
		// UpdateRun also destroys any flame each frame.
		state = lavaBossState.Run;
		Transform farthestWayPoint = null;
		float maxDist = 0;
		float dist;
		// Picks the waypoint farthest from the boss. With waypoints 10, 30 and 25 units away, it
		// picks the one at 30.
		foreach (Transform wayPoint in wayPoints) {
			dist = Vector3.Distance(wayPoint.position, gameObject.transform.position);
			if(dist > maxDist) {
				maxDist = dist;
				farthestWayPoint = wayPoint;
			}
		}
		desiredPosition = farthestWayPoint.position;
		desiredPositionV2 = new Vector2(farthestWayPoint.position.x, farthestWayPoint.position.z);
		animationPart.animation.PlayQueued("fire_start_escape", QueueMode.PlayNow, PlayMode.StopSameLayer);
		// Travel starts only after the start animation, because UpdateRun moves only when
		// movingToNewSpot is true.
		yield return new WaitForSeconds(animationPart.animation["fire_start_escape"].length);
		movingToNewSpot = true;
		animationPart.animation.PlayQueued("fire_escape", QueueMode.PlayNow, PlayMode.StopSameLayer);
	}
	
	public virtual void  UpdateRun (){
		if(fireAttack != null) DestroyImmediate(fireAttack);
		// The boss keeps facing the player while running; its travel direction comes from
		// desiredPosition and does not depend on facing.
		transform.forward = Vector3.Lerp(transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
		Vector3 moveDirection;
		Vector3 flatForward = transform.forward;
		flatForward.y = 0;
		transform.forward = flatForward;
		if(movingToNewSpot) {
			// Arriving within 5 units ends the escape and returns to Attack.
			if(Vector3.Distance(transform.position, desiredPosition) < 5) {
				movingToNewSpot = false;
				animationPart.animation.PlayQueued("fire_end_escape", QueueMode.PlayNow, PlayMode.StopSameLayer);
				state = lavaBossState.Attack;
			} else {
				// Points from the boss to the target with the vertical part removed, so gravity
				// alone handles height.
				moveDirection = -(transform.position - desiredPosition).normalized;
				moveDirection.y = 0;
				movement += moveDirection * moveSpeed * 6;
			}
		}
	}
	
	public virtual void  LateUpdate (){
		if(dead){
		}
	}
	
	public virtual IEnumerator FireGirder (){
		if(!firingGirder) {
			firingGirder = true;
			animationPart.animation.PlayQueued("fire_throw_fireballs", QueueMode.PlayNow, PlayMode.StopSameLayer);
			yield return new WaitForSeconds(0.2f);
			if(dead) yield break;
			// Together with the 0.2 s wait, the throw happens 0.6 s before the clip ends: at 1.4 s
			// for a 2 s clip.
			yield return new WaitForSeconds(animationPart.animation["fire_throw_fireballs"].length - 0.8f);
			if(dead) yield break;
			// fire!
			if(state == lavaBossState.Attack) {
				Fire();
			}
			firingGirder = false;
		}
	}
	
	public virtual void  Fire (){
		int i = 0;
		while (i < 4) {
			GameObject lavaBall = (GameObject)Instantiate(Resources.Load("Level4/BossLavaBall"), transform.position + new Vector3(0, 2 ,0), transform.rotation);
			// Adds a random offset of up to 0.35 and flattens it. The direction is not normalized,
			// so the impulse strength varies slightly from ball to ball.
			Vector3 direction = transform.forward + UnityEngine.Random.insideUnitSphere * 0.35f;
			direction.y = 0;
			lavaBall.rigidbody.AddForce(direction * shootForce, ForceMode.Impulse);
			// Keeps the balls from colliding with the boss body they spawn inside.
			Physics.IgnoreCollision(bodyCollider, lavaBall.collider);
			i++;
		}
	}
	
	public virtual IEnumerator Die (){
		// The dead flag makes repeated calls do nothing and also stops Update and the pending
		// coroutines.
		if(dead) yield break;
		dead = true;
		Instantiate(Resources.Load("Boss/Sounds/Boss4Die"), transform.position, Quaternion.identity);
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
		//turn off/destroy fires
		GameObject[] fires = GameObject.FindGameObjectsWithTag("Effect");
		int j = 0, k = fires.Length;
		for(;j<k;j++)
		Destroy(fires[j]);
		if(fireAttack != null) Destroy(fireAttack);
		animationPart.animation.PlayQueued("fire_die", QueueMode.PlayNow, PlayMode.StopAll);
		((PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats))).noControl = true;
		((PlayerAttackController)targetPlayer.GetComponent(typeof(PlayerAttackController))).NoAttack();
		((PlayerControl)targetPlayer.GetComponent(typeof(PlayerControl))).curSpeed = 0;
		targetPlayer.transform.LookAt(gameObject.transform);
		//change camera
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// Replaces the free-look camera with a LookAtObject that follows camera points on the
		// boss.
		Destroy(mainCamera.GetComponent(typeof(FreeLookCamera)));
		mainCamera.AddComponent(typeof(LookAtObject));
		LookAtObject look = mainCamera.GetComponent(typeof(LookAtObject)) as LookAtObject;
		mainCamera.camera.fieldOfView = 36;
		look.lookAtObject = gameObject.transform.Find("bossfire/camera_target").gameObject;
		look.positionObject = gameObject.transform.Find("bossfire/camera_location").gameObject;
		yield return new WaitForSeconds(8);
		GameObject orb = (GameObject)Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation);
		// The orb is parented under the boss and zeroed locally so it appears at orb_position.
		orb.transform.parent = gameObject.transform.Find("bossfire/orb_position");
		orb.transform.position = Vector3.zero;
		orb.transform.localScale = new Vector3(1, 1, 1);
		orb.transform.localPosition = Vector3.zero;
		targetPlayer.animation.PlayQueued("get_orb", QueueMode.PlayNow);
		yield return new WaitForSeconds(3);
		// Unparents the orb before FindPlayer, so it no longer moves with the boss.
		orb.transform.parent = null;
		orb.SendMessage("FindPlayer");
		targetPlayer.animation.PlayQueued("victory_pose", QueueMode.PlayNow);
		look.lookAtObject = orb;
		yield return new WaitForSeconds(4);
		//play a cutscene
		ScoreManager.AddScore(ScoreType.boss);
		ScoreManager.SubmitScore();
		PlayerData.UpdateProgress(5);
		PlayerData.UnlockPower(6);
		Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f,0.5f,1), Quaternion.identity);
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Cutscene2");
	}
	
	public virtual void  Main (){
	}
	
}
