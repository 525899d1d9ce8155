/*
 * Drives a boss character that alternates between two states: patrolling waypoints while firing
 * single aimed laser bolts, and walking to a fixed arena point to charge up and release a burst of
 * heavy bolts. Start gathers scene references and waypoints, then Reset sets up animation layers
 * and opens the fight in the super attack state. Each frame Update dispatches on the state, adds
 * gravity and moves through the CharacterController. The flags hasCharged, charging,
 * hasFiredEpicStorm and laserFiring carry progress between frames and the coroutines. LateUpdate
 * turns the torso toward the player after animation has been applied.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class Boss2FightControllerV1 : MonoBehaviour {

	public CharacterController playerCharacterController;
	public GameObject animationPart;
	
	public CharacterController character;
	public Transform mixTransform;
	public Transform leftHand;
	
	public Vector3 movement;
	public float runSpeed = 23.0f;
	public float distToPlayer;
	
	public GameObject targetPlayer;
	public PlayerStats playerStats;
	public boss2State state;
	
	public float laserFiringSpeed = 0.4f;
	public float minLaserFiringSpeed = 0.05f;
	public bool laserFiring;
	
	public GameObject shadow;
	
	public bool dead;
	public float initialY;
	
	/// <summary>
	/// Filled in Start from the children of the BossTarget object, in hierarchy order;
	/// UpdateWaypointMode cycles through them.
	/// </summary>
	public Array wayPoints;
	/// <summary>
	/// Counts down in seconds during waypoint mode; when it drops below zero it is refilled from
	/// waypointModeCounterValue and the state switches to superAttack.
	/// </summary>
	public float waypointModeCounter = 20;
	public float waypointModeCounterValue = 20;
	public int activeWayPointIndex;
    public Transform TargetTransform;
	
	public Vector3 wayPointDirection;
	public float turnSpeed = 10.0f;
	public Vector3 directionToPlayer;
	
    public bool hasCharged;
	public bool charging;
	public bool hasFiredEpicStorm;
	public Vector3 desiredSuperAttackPosition = new Vector3(0,20,0);
	public float randomFactor = 1.0f;
	public float randomDefaultFactor = 1.0f;
	
	public float accuracy = 1.0f; //the higher this is, the worse the AI is at aiming. 0 is perfect accuracy.

	private float magicAimingValue = 0.01f; //this value is what you multiply by the separation between moon dude and player
		//this value gives you the number of seconds that you should lead the player by
		//so if the moon dude is 20 metres away from the player, then he should lead the player by 0.01 * 20, or about 0.2 seconds
		
	private Vector3 characterPos;
	/// <summary>
	/// One plus a random value in [-accuracy, accuracy]; with accuracy 1 the lead is scaled
	/// anywhere from 0 to 2 times.
	/// </summary>
	private float accuracyModifier;
	private Vector3 fireDirection;
	
	public float laserScale = 1;
	
	public virtual void Start () {
		animationPart = gameObject.transform.FindChild("laserman").gameObject;
		// Spawn height, restored by Update whenever the boss falls below y = 0.
		initialY = gameObject.transform.position.y;
        character = GetComponent(typeof(CharacterController)) as CharacterController;
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		
		playerCharacterController = targetPlayer.GetComponent(typeof(CharacterController)) as CharacterController;
		playerStats = targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats;
		
		shadow = gameObject.transform.Find("shadow").gameObject;
		wayPoints = new Array();
		foreach(Transform wayPoint in GameObject.FindGameObjectWithTag("BossTarget").transform)
			wayPoints.Add(wayPoint);
		Reset();
		
	}
	public virtual void Reset () {
		animationPart.animation.wrapMode = WrapMode.Loop;
		// Higher layers win when clips play at once: idle -2, move -1, shooting and attacks 0,
		// death 3, so death overrides everything.
		animationPart.animation["laserman_idle"].layer = -2;
		//get layers sorted out
		
		animationPart.animation["laserman_die"].layer = 3;
		animationPart.animation["laserman_die"].wrapMode = WrapMode.ClampForever;
		
		animationPart.animation["laserman_move_forward"].layer = -1;
		animationPart.animation["laserman_shooting_lefthanded"].layer = 0;
		animationPart.animation["laserman_shooting_righthanded"].layer = 0;
		
		// Plays once; its length is later used as the charge wait.
		animationPart.animation["laserman_charging_up"].wrapMode = WrapMode.Once;
		
		animationPart.animation["laserman_big_attack"].layer = 0;
		animationPart.animation["laserman_shooting_spray"].layer = 0;
	
		mixTransform = gameObject.transform.Find("laserman/laserman/base/torso_direction");
		
		// Mixing transforms restrict these upper-body clips to the torso and its children, so the
		// legs keep the move or idle clip underneath.
		animationPart.animation["laserman_shooting_spray"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_charging_up"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_big_attack"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_shooting_righthanded"].AddMixingTransform(mixTransform);
		animationPart.animation["laserman_shooting_lefthanded"].AddMixingTransform(mixTransform);

		leftHand = gameObject.transform.Find("laserman/laserman/base/torso_direction/ribs/chest/arm_l/forearm_l/lasersource_l");	

		animationPart.animation.Stop();
		
		animationPart.animation.Play("laserman_idle");

		// The fight opens with a charge-up before any patrolling.
		state = boss2State.superAttack;
	}

    public virtual void Update()
    {
		if (dead)
			return;
		
		// While the player is dead the boss only idles and does not move.
		if (playerStats.dead)
			animationPart.animation.Play("laserman_idle", PlayMode.StopAll);
		else { 
			if(gameObject.transform.position.y < 0)
			{
	        	Vector3 tempPos = gameObject.transform.position;
				tempPos.y = initialY;
				gameObject.transform.position = tempPos;
			}
			// Handlers add a horizontal velocity, then gravity is added and the sum is scaled to a
			// displacement; runSpeed 23 at 0.02 s per frame moves 0.46 units forward.
			movement = Vector3.zero;
			
			distToPlayer = Vector3.Distance(gameObject.transform.position, targetPlayer.transform.position);
			
			switch(state)
			{
				case boss2State.waypointMode:
				UpdateWaypointMode();
				break;
				
				case boss2State.superAttack:
				// A coroutine is started every frame; it runs synchronously up to its first yield,
				// so any movement it adds is applied by the Move call below in the same frame.
				StartCoroutine(UpdateSuperAttack());
				break;
			}
			movement += Physics.gravity;
			movement *= Time.deltaTime;
			character.Move(movement);
			
			if(character.isGrounded)
				shadow.active = true;
			else
				shadow.active = false;
		}
    }
	
	public virtual IEnumerator UpdateSuperAttack()
	{
		// Distance is measured in 3D to (0,20,0), so the height difference counts toward the 15
		// unit threshold.
		if(Vector3.Distance(gameObject.transform.position, desiredSuperAttackPosition) > 15)
		{
			animationPart.animation.CrossFade("laserman_move_forward", 0.0f);
			
			wayPointDirection = desiredSuperAttackPosition - transform.position;
			
			// Zeroing y keeps turning horizontal; the Lerp factor deltaTime * turnSpeed at 0.02 s
			// and 10 blends 20% of the way toward the target each frame.
			wayPointDirection.y = 0;
			wayPointDirection.Normalize();
			transform.forward = Vector3.Lerp(transform.forward, wayPointDirection, Time.deltaTime * turnSpeed);
			Vector3 moveForward = transform.forward;
			moveForward.y = 0;
			transform.forward = moveForward;
			
			movement += runSpeed * transform.forward;
			yield break;
			
		}
		
		// Within range the boss stops moving and only turns to face the player.
		wayPointDirection = targetPlayer.transform.position - transform.position;
		wayPointDirection.y = 0;
		wayPointDirection.Normalize();

		transform.forward = Vector3.Lerp(transform.forward, wayPointDirection, Time.deltaTime * turnSpeed);
		Vector3 aimForward = transform.forward;
		aimForward.y = 0;
		transform.forward = aimForward;
		transform.forward.Normalize();
			
		
		if(hasCharged)
		{
			// hasFiredEpicStorm stops the coroutines started on later frames, while hasCharged is
			// still true, from firing the storm again.
			if(!hasFiredEpicStorm)
				FireEpicStorm();
			
            yield return new WaitForSeconds(3);
			hasCharged = false;
			hasFiredEpicStorm = false;
			state = boss2State.waypointMode;
			yield break;
		}
		
		if(!charging)
		{
			charging = true;
			
			// AnimationState.length is the normal-speed clip length, so at speed 0.25 the wait
			// ends when about a quarter of the clip has played.
			animationPart.animation["laserman_charging_up"].speed = 0.25f;
			
			animationPart.animation.PlayQueued("laserman_charging_up", QueueMode.PlayNow);
			
			float chargeTime = animationPart.animation["laserman_charging_up"].length;
			
			// The charging flag keeps later frames from starting another charge while this wait is
			// pending.
			yield return new WaitForSeconds(chargeTime);
			hasCharged = true;
			
			charging = false;
			
		}
		
	}
	
	
	public virtual IEnumerator FireLaser()
	{
		// laserFiring limits shots to one per laserFiringSpeed seconds, 0.4 by default.
		if(!laserFiring)
		{
			laserFiring = true;
			
			animationPart.animation.PlayQueued("laserman_shooting_lefthanded", QueueMode.PlayNow);
			
			ActuallyFireLaser();
			
			yield return new WaitForSeconds(laserFiringSpeed);
			laserFiring = false;
		}
	}
	
	public virtual void ActuallyFireLaser()
	{
		Vector3 pos = leftHand.position + new Vector3(0,0,0);
		GameObject laserObject = Instantiate(Resources.Load("Powers/LaserBolt"), pos, gameObject.transform.rotation) as GameObject;
        laserObject.transform.localScale = laserObject.transform.localScale * laserScale;
		
		// Aims two units above the player's position.
		characterPos = targetPlayer.transform.position + new Vector3(0,2,0);
		distToPlayer = Vector3.Distance(characterPos, laserObject.transform.position);
		accuracyModifier = 1 + Random.Range(-accuracy, accuracy);
		// Leads the target by distance * 0.01 * modifier seconds of player velocity; at 20 units,
		// velocity (5,0,0) and modifier 1 the lead is 0.2 s, an offset of (1,0,0).
		fireDirection = characterPos + (playerCharacterController.velocity * distToPlayer * magicAimingValue * accuracyModifier) - laserObject.transform.position;
		
		// Random offset inside a sphere of radius randomFactor, added to the aim.
		Vector3 spread = Random.insideUnitSphere;
		spread *= randomFactor;
		
		// The bolt's local right axis is set opposite the aim direction plus spread.
		laserObject.transform.right = -fireDirection + spread;
		
		// Keeps the bolt from colliding with the boss's own collider as it spawns.
		Physics.IgnoreCollision(laserObject.collider, gameObject.collider);
	}

	/// <summary>
	/// Same aiming as ActuallyFireLaser, with the heavy bolt prefab instead.
	/// </summary>
	public virtual void FireHeavyLaser()
	{
		Vector3 pos = leftHand.position + new Vector3(0,0,0);
		GameObject laserObject = Instantiate(Resources.Load("Powers/HeavyLaserBolt"), pos, gameObject.transform.rotation) as GameObject;
        laserObject.transform.localScale = laserObject.transform.localScale * laserScale;
		
		characterPos = targetPlayer.transform.position + new Vector3(0,2,0);
		distToPlayer = Vector3.Distance(characterPos, laserObject.transform.position);
		accuracyModifier = 1 + Random.Range(-accuracy, accuracy);
		fireDirection = characterPos + (playerCharacterController.velocity * distToPlayer * magicAimingValue * accuracyModifier) - laserObject.transform.position;
		
		Vector3 spread = Random.insideUnitSphere;
		spread *= randomFactor;
		
		laserObject.transform.right = -fireDirection + spread;
		
		Physics.IgnoreCollision(laserObject.collider, gameObject.collider);
	}

	
	public virtual void FireEpicStorm()
	{
		hasFiredEpicStorm = true;
		// Fourteen heavy bolts are fired in one frame with spread widened to radius 5, then the
		// spread is restored to the default.
		randomFactor = 5.0f;
		      FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
              FireHeavyLaser();
		randomFactor = randomDefaultFactor;
	}
	
	public virtual IEnumerator Die()
	{
		// The dead flag makes the death sequence run at most once and stops Update.
		if(dead)
			yield break;
		
		dead = true;
		
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
		
		animationPart.animation.PlayQueued("laserman_die", QueueMode.PlayNow, PlayMode.StopAll);
		
		//player stuff
		(targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats).noControl = true;
		(targetPlayer.GetComponent(typeof(PlayerAttackController)) as PlayerAttackController).NoAttack();		
		(targetPlayer.GetComponent(typeof(PlayerControl)) as PlayerControl).curSpeed = 0;
		// Turns the player to face the boss.
		targetPlayer.transform.LookAt(gameObject.transform);
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		
		// Swaps the free-look camera for a LookAtObject driven by two marker objects under the
		// boss model.
		Destroy(mainCamera.GetComponent(typeof(FreeLookCamera)) as FreeLookCamera);
		mainCamera.AddComponent(typeof(LookAtObject));
		LookAtObject look = mainCamera.GetComponent(typeof(LookAtObject)) as LookAtObject;
		
		look.lookAtObject = gameObject.transform.Find("laserman/camera_target").gameObject;
	
		look.positionObject = gameObject.transform.Find("laserman/camera_position").gameObject;
		
		// Timeline: 8 s of death animation, orb held 3 s, orb followed 4 s, loading screen 2 s,
		// then Level2 loads, 17 s in all.
		yield return new WaitForSeconds(8);
		
		GameObject orb = Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation) as GameObject;
		orb.transform.parent = gameObject.transform.Find("laserman/orb_position");
		orb.transform.position = Vector3.zero;
		orb.transform.localScale = new Vector3(1,1,1);
		// Setting localPosition after parenting puts the orb at the orb_position origin.
		orb.transform.localPosition = Vector3.zero;
		
		yield return new WaitForSeconds(3);
		
		orb.transform.parent = null;
		orb.SendMessage("FindPlayer");
		look.lookAtObject = orb;
		
		yield return new WaitForSeconds(4);
		
		Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3( 0.5f, 0.5f, 1 ), Quaternion.identity);
		yield return new WaitForSeconds(2);
		
        Application.LoadLevel("Level2");
	}
	
	
	public virtual void UpdateWaypointMode()
	{
		if(TargetTransform == null)
		{
			// The index advances before use, so the first target is index 1 when there are several
			// waypoints; with three it goes 1, 2, 0, 1.
			if(activeWayPointIndex < wayPoints.Count - 1)
				activeWayPointIndex++;
			else
				activeWayPointIndex = 0;
			
			TargetTransform = (Transform)wayPoints[activeWayPointIndex];
		}
		
		animationPart.animation.CrossFade("laserman_move_forward", 0.0f);
		wayPointDirection = TargetTransform.position - transform.position;
		wayPointDirection.y = 0;
		wayPointDirection.Normalize();
        transform.forward = Vector3.Lerp(transform.forward, wayPointDirection, Time.deltaTime * turnSpeed);
		Vector3 forward = transform.forward;
		forward.y = 0;
		transform.forward = forward;
		
		movement += runSpeed * transform.forward;
		
		// Within 4 units the target is cleared and the next waypoint is picked on the following
		// frame.
		if((TargetTransform.position - transform.position).magnitude < 4)
		{
			TargetTransform = null;
		}
		
		if(!laserFiring)
			StartCoroutine(FireLaser());
		
		waypointModeCounter -= Time.deltaTime;
		
		// Each super attack shortens the laser interval by a quarter: 0.4, 0.3, 0.225, and so on,
		// stopping after about 0.040 once the value is no longer above 0.05.
		if(waypointModeCounter < 0)
		{
			waypointModeCounter = waypointModeCounterValue;
			state = boss2State.superAttack;
			
			if(laserFiringSpeed > minLaserFiringSpeed)
				laserFiringSpeed *= 0.75f;
		}
		
	}
	
	
	public virtual void LateUpdate()
	{	
		// Runs after animation, so the torso rotation set here overrides the animated pose each
		// frame.
		directionToPlayer = targetPlayer.transform.position - transform.position;
		directionToPlayer.y = 0;
		directionToPlayer.Normalize();
		
		mixTransform.right = -directionToPlayer;
		
		
		// Flattens the torso's right axis so the torso turns only about the vertical.
		Vector3 right = mixTransform.right;
		right.y = 0;
	mixTransform.right = right;
	}
	
}
