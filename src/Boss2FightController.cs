/*
 * Drives a boss that switches between chasing and lasering the player and running between
 * waypoints, then plays a scripted death sequence. Start gathers references and waypoints, then
 * calls Reset, which sets up animation layers and torso mixing and enters the attack state. Each
 * Update hands off to UpdateAttack or UpdateRun; these add horizontal velocity to the shared
 * movement vector before gravity and time scaling are applied and the CharacterController moves.
 * LateUpdate turns the torso toward the player, and UpdateAttack fires the laser only once that
 * torso aim is close enough. Die sets the dead flag, which halts both update loops.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class Boss2FightController : MonoBehaviour
{
	public CharacterController playerCharacterController;
	public GameObject animationPart;
	public CharacterController character;
	public Transform mixTransform;
	public Transform leftHand;
	public Vector3 movement;
	public float moveSpeed = 23f;
	public float turnSpeed = 2f;
	public float turretTurnSpeed = 5f;
	public float distToPlayer;
	public GameObject targetPlayer;
	public PlayerStats playerStats;
	public laserBossState state;
	public bool laserFiring;
	public GameObject shadow;
	public bool dead;
	public float initialY;
	public Transform laserTargetTransform;
	public GameObject laserObject;
	public global::UnityScript.Lang.Array wayPoints;
	public int activeWayPoint;
	public Vector3 desiredTurretRotation;
	public Vector3 directionToPlayer;
	public float MinAttackDist = 10f;
	public float MinLaserDist = 30f;
	public float attackCounter;
	public Vector3 desiredLaserPosition;
	public float laserTargetSpeed = 5f;
	public Vector3 laserDirection;
	public GameObject laserSound;
	public Vector3 desiredRunPosition;
	public Vector3 desiredDirection;

	public virtual void Start()
	{
		// Reset reads animationPart, so these lookups must finish before the Reset call at the end
		// of Start.
		animationPart = gameObject.transform.FindChild("laserman").gameObject;
		initialY = gameObject.transform.position.y;
		character = (CharacterController)GetComponent(typeof(CharacterController));
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		playerCharacterController = (CharacterController)targetPlayer.GetComponent(typeof(CharacterController));
		playerStats = (PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats));
		shadow = gameObject.transform.Find("shadow").gameObject;
		wayPoints = new global::UnityScript.Lang.Array();
		Transform waypointsContainer = GameObject.FindGameObjectWithTag("BossTarget").transform;
		// Waypoints are the direct children of the object tagged BossTarget, kept in child order;
		// UpdateRun visits them in that order.
		foreach (Transform t in waypointsContainer)
		{
			wayPoints.Add(t);
		}
		Reset();
	}

	public virtual void Reset()
	{
		animationPart.animation.wrapMode = global::UnityEngine.WrapMode.Loop;
		// Higher animation layers take precedence: idle (-2) sits under walking (-1), shooting and
		// attack clips (0) sit over both, and the death clip (3) overrides everything.
		// ClampForever holds the death pose on its last frame.
		animationPart.animation["laserman_idle"].layer = -2;
		animationPart.animation["laserman_die"].layer = 3;
		animationPart.animation["laserman_die"].wrapMode = global::UnityEngine.WrapMode.ClampForever;
		animationPart.animation["laserman_move_forward"].layer = -1;
		animationPart.animation["laserman_shooting_lefthanded"].layer = 0;
		animationPart.animation["laserman_shooting_righthanded"].layer = 0;
		animationPart.animation["laserman_charging_up"].wrapMode = global::UnityEngine.WrapMode.Once;
		animationPart.animation["laserman_big_attack"].layer = 0;
		animationPart.animation["laserman_shooting_spray"].layer = 0;
		mixTransform = gameObject.transform.Find("laserman/laserman/base/torso_direction");
		// Mixing transforms limit these upper-body clips to the torso branch, so the legs can keep
		// walking while the arms shoot.
		animationPart.animation["laserman_shooting_spray"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_charging_up"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_big_attack"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_shooting_righthanded"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_shooting_lefthanded"].AddMixingTransform(mixTransform);
		leftHand = gameObject.transform.Find("laserman/laserman/base/torso_direction/ribs/chest/arm_l/forearm_l/lasersource_l");
		laserTargetTransform = gameObject.transform.Find("laserbeam/laser_target");
		laserObject = gameObject.transform.Find("laserbeam").gameObject;
		animationPart.animation.Stop();
		animationPart.animation.Play("laserman_idle");
		state = laserBossState.Attack;
		UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss2Attack"), transform.position, Quaternion.identity);
	}

	public virtual void Update()
	{
		if (dead)
		{
			return;
		}
		if (playerStats.dead)
		{
			animationPart.animation.Play("laserman_idle", global::UnityEngine.PlayMode.StopAll);
			return;
		}
		// If the boss ends up below ground level, it is put back at the height it had at Start.
		if (gameObject.transform.position.y < 0)
		{
			Vector3 tempPos;
			tempPos = gameObject.transform.position;
			tempPos.y = initialY;
			gameObject.transform.position = tempPos;
		}
		// Movement is rebuilt every frame. The state handlers add velocity in units per second,
		// and gravity and deltaTime are applied afterwards, so Move receives one frame's
		// displacement.
		movement = Vector3.zero;
		distToPlayer = Vector3.Distance(gameObject.transform.position, targetPlayer.transform.position);
		laserBossState currentState = state;
		if (currentState == laserBossState.Attack)
		{
			UpdateAttack();
		}
		else if (currentState == laserBossState.Run)
		{
			UpdateRun();
		}
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		character.Move(movement);
		// The shadow is shown only while the controller reports ground contact.
		if (character.isGrounded)
		{
			shadow.active = true;
		}
		else
		{
			shadow.active = false;
		}
	}

	public virtual void UpdateAttack()
	{
		directionToPlayer = (targetPlayer.transform.position - transform.position).normalized;
		transform.forward = Vector3.Lerp(transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
		// Beyond MinAttackDist (10) the boss walks forward at moveSpeed. Inside it, the walk clip
		// is faded to zero weight so the boss stands and turns.
		if (!(distToPlayer <= MinAttackDist))
		{
			movement += transform.forward * moveSpeed;
			animationPart.animation.CrossFade("laserman_move_forward");
		}
		else
		{
			animationPart.animation.Blend("laserman_move_forward", 0);
		}
		if (distToPlayer < MinLaserDist)
		{
			// The laser fires only within MinLaserDist (30) and when the torso's right axis is
			// within 5 degrees of the aim that LateUpdate sets. Otherwise it is switched off every
			// frame.
			float angle = Vector3.Angle(mixTransform.right, desiredTurretRotation);
			if (angle < 5)
			{
				LaserOn();
			}
			else
			{
				LaserOff();
			}
		}
		else
		{
			LaserOff();
		}
		attackCounter -= Time.deltaTime;
		// attackCounter starts at 0, so the first attack frame already drops below zero and sends
		// the boss running. Random.Range with ints excludes the upper bound, so each later attack
		// phase lasts 10 to 19 seconds.
		if (!((double)attackCounter >= 0))
		{
			attackCounter = (float)UnityEngine.Random.Range(10, 20);
			state = laserBossState.Run;
			UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss2Attack"), transform.position, Quaternion.identity);
		}
	}

	public virtual void LaserOn()
	{
		// One looping sound is created on demand and parented to the boss so it follows it.
		// LaserOff destroys it, and Unity's null comparison then lets the next LaserOn create a
		// new one.
		if (laserSound == null)
		{
			laserSound = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sounds/LaserSound"), transform.position, transform.rotation);
			laserSound.transform.parent = transform;
		}
		laserObject.SetActiveRecursively(true);
		animationPart.animation.CrossFade("laserman_shooting_lefthanded");
		// The beam direction eases toward a point 1.5 units above the player's origin, measured
		// from the left-hand emitter, so the beam trails a moving player.
		laserDirection = Vector3.Lerp(laserDirection, (targetPlayer.transform.position + new Vector3(0f, 1.5f, 0f) - leftHand.position).normalized, Time.deltaTime * laserTargetSpeed);
		RaycastHit hit = default(RaycastHit);
		float maxDistance = 100000f;
		int layerMask = 9;
		// The beam end moves only when the ray hits something; on a miss it stays where it was
		// last placed.
		if (Physics.Raycast(leftHand.position, laserDirection, out hit, maxDistance, layerMask))
		{
			laserTargetTransform.position = hit.point;
		}
	}

	public virtual void LaserOff()
	{
		if (laserSound != null)
		{
			UnityEngine.Object.Destroy(laserSound);
		}
		laserObject.SetActiveRecursively(false);
	}

	public virtual void UpdateRun()
	{
		LaserOff();
		// Vector3.zero means no waypoint is chosen yet. The index advances before it is used, so
		// from index 0 with three waypoints the order is 1, 2, 0, 1 and so on, and with a single
		// waypoint it stays at 0.
		if (desiredRunPosition == Vector3.zero)
		{
			if (activeWayPoint < wayPoints.Count - 1)
			{
				activeWayPoint += 1;
			}
			else
			{
				activeWayPoint = 0;
			}
			object wayPoint = wayPoints[activeWayPoint];
			if (!(wayPoint is Transform))
			{
				wayPoint = Boo.Lang.Runtime.RuntimeServices.Coerce(wayPoint, typeof(Transform));
			}
			Transform wp = (Transform)wayPoint;
			desiredRunPosition = wp.position;
		}
		desiredDirection = (desiredRunPosition - transform.position).normalized;
		transform.forward = Vector3.Lerp(transform.forward, desiredDirection, Time.deltaTime * turnSpeed);
		// Running uses twice the walking speed, for example 46 units per second with the default
		// of 23.
		movement += transform.forward * moveSpeed * 2f;
		animationPart.animation.CrossFade("laserman_move_forward");
		// Within 20 units of the waypoint the boss goes back to attacking and clears the target,
		// so the next run picks a new waypoint.
		if (Vector3.Distance(transform.position, desiredRunPosition) < 20)
		{
			state = laserBossState.Attack;
			desiredRunPosition = Vector3.zero;
		}
	}

	public virtual void LateUpdate()
	{
		if (dead)
		{
			return;
		}
		// This runs after the animation has been applied each frame, so the torso rotation set
		// here overrides the animated pose.
		directionToPlayer = targetPlayer.transform.position - transform.position;
		directionToPlayer.y = 0;
		directionToPlayer.Normalize();
		// The torso's right axis is pointed away from the player on the horizontal plane. The y
		// component is zeroed again after the lerp so the torso only ever yaws.
		desiredTurretRotation = -directionToPlayer;
		desiredTurretRotation.y = 0;
		mixTransform.right = Vector3.Lerp(mixTransform.right, desiredTurretRotation, Time.deltaTime * turretTurnSpeed);
		Vector3 tempAxis = mixTransform.right;
		tempAxis.y = 0;
		mixTransform.right = tempAxis;
	}

	public virtual IEnumerator Die()
	{
		// The dead flag makes repeated calls do nothing and also stops Update and LateUpdate.
		if (dead)
		{
			yield break;
		}
		LaserOff();
		dead = true;
		UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss2Die"), transform.position, Quaternion.identity);
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
		// PlayNow with StopAll cuts every running clip and starts the death clip at once.
		animationPart.animation.PlayQueued("laserman_die", global::UnityEngine.QueueMode.PlayNow, global::UnityEngine.PlayMode.StopAll);
		((PlayerStats)targetPlayer.GetComponent(typeof(PlayerStats))).noControl = true;
		((PlayerAttackController)targetPlayer.GetComponent(typeof(PlayerAttackController))).NoAttack();
		((PlayerControl)targetPlayer.GetComponent(typeof(PlayerControl))).curSpeed = 0;
		targetPlayer.transform.LookAt(gameObject.transform);
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		UnityEngine.Object.Destroy((FreeLookCamera)mainCamera.GetComponent(typeof(FreeLookCamera)));
		mainCamera.AddComponent(typeof(LookAtObject));
		LookAtObject look = (LookAtObject)mainCamera.GetComponent(typeof(LookAtObject));
		look.lookAtObject = gameObject.transform.Find("laserman/camera_target").gameObject;
		look.positionObject = gameObject.transform.Find("laserman/camera_position").gameObject;
		// The death sequence is timed as 8 s of death animation, 3 s of orb pickup, 4 s of victory
		// pose and 2 s of loading screen, 17 seconds in total before LevelSelect loads.
		yield return new WaitForSeconds(8f);
		GameObject orb = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation);
		// The orb is parented to the boss's orb anchor and zeroed in local space so it appears
		// exactly at that anchor.
		orb.transform.parent = gameObject.transform.Find("laserman/orb_position");
		orb.transform.position = Vector3.zero;
		orb.transform.localScale = new Vector3(1f, 1f, 1f);
		orb.transform.localPosition = Vector3.zero;
		targetPlayer.animation.PlayQueued("get_orb", global::UnityEngine.QueueMode.PlayNow);
		yield return new WaitForSeconds(3f);
		// Once unparented, the orb is told to seek the player, and the camera switches to
		// following it.
		orb.transform.parent = null;
		orb.SendMessage("FindPlayer");
		targetPlayer.animation.PlayQueued("victory_pose", global::UnityEngine.QueueMode.PlayNow);
		look.lookAtObject = orb;
		yield return new WaitForSeconds(4f);
		ScoreManager.AddScore(ScoreType.boss);
		ScoreManager.SubmitScore();
		PlayerData.UpdateProgress(3);
		PlayerData.UnlockPower(4);
		// Progress and the unlocked power are recorded before the closing transition is spawned
		// and the level changes.
		UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("LevelSelect");
	}

	public virtual void Main()
	{
	}
}
