/*
 * Runs a melee-and-ranged boss: Start gathers the model parts, the player and the children of the
 * BossTarget object as waypoints, and Reset sets animation layers and enters Attack. Each Update
 * rebuilds a movement vector from the current state plus gravity and passes it to the
 * CharacterController. In Attack, a player nearer than MinAttackDist is chased and punched through
 * the Punch coroutine; a farther player is faced and hit with girders from FireGirder, while a
 * countdown starts JumpToNewSpot to teleport to the farthest waypoint. The flags punching,
 * firingGirder and dead are shared between Update and these coroutines so they don't overlap. Die
 * sets dead, which halts Update, then plays a victory sequence and loads LevelSelect.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Boss3FightController : MonoBehaviour
{
	public CharacterController playerCharacterController;

	public GameObject animationPart;

	public CharacterController character;

	public Transform mixTransform;

	public GameObject girder;

	/// <summary>
	/// Rebuilt from zero each frame in Update; state handlers add velocities in units per second,
	/// and Update scales the sum by deltaTime.
	/// </summary>
	public Vector3 movement;

	public float moveSpeed;

	public float turnSpeed;

	public float turretTurnSpeed;

	public float distToPlayer;

	public Vector3 directionToPlayer;

	public GameObject targetPlayer;

	public PlayerStats playerStats;

	/// <summary>
	/// Picks the per-frame handler in Update; Run has an empty handler, so during a jump the boss
	/// only falls.
	/// </summary>
	public waveBossState state;

	/// <summary>
	/// Set once by Die; it stops Update and makes resumed coroutines skip their remaining steps.
	/// </summary>
	public bool dead;

	public float initialY;

	public GameObject leftFistCollider;

	public GameObject rightFistCollider;

	/// <summary>
	/// Filled in Start with the direct children of the BossTarget-tagged object; JumpToNewSpot
	/// searches it.
	/// </summary>
	public UnityScript.Lang.Array wayPoints;

	public int activeWayPoint;

	public float MinAttackDist;

	public float attackCounter;

	public bool punching;

	/// <summary>
	/// Seconds of close-range chasing left before the next punch; reset to 1 after each punch
	/// starts.
	/// </summary>
	public float punchDelayCount;

	public Vector3 desiredLaserPosition;

	/// <summary>
	/// Starts at 0, so the first frame at range fires a girder at once, then every 3 seconds.
	/// </summary>
	public float girderCount;

	/// <summary>
	/// Seconds left in Attack before the next jump; first jump after 15 s, later ones after a
	/// random delay.
	/// </summary>
	public float jumpTime;

	public bool firingGirder;

	public Boss3FightController()
	{
		moveSpeed = 10f;
		turnSpeed = 10f;
		turretTurnSpeed = 5f;
		MinAttackDist = 8f;
		punchDelayCount = 1f;
		jumpTime = 15f;
	}

	public virtual void Start()
	{
		animationPart = ((gameObject.transform.FindChild("bosswave")).gameObject);
		// Kept so Update can lift the boss back to this height if it sinks below y = 0.
		initialY = this.gameObject.transform.position.y;
		character = ((CharacterController)(this.GetComponent(typeof(CharacterController))));
		girder = ((gameObject.transform.FindChild("bosswave/girder/waveman_girder")).gameObject);
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		playerCharacterController = ((CharacterController)(targetPlayer.GetComponent(typeof(CharacterController))));
		playerStats = ((targetPlayer.GetComponent(typeof(PlayerStats))) as PlayerStats);
		wayPoints = new UnityScript.Lang.Array();
		// Enumerating a Transform yields its direct children, which become the waypoints.
		global::System.Object bossTarget = GameObject.FindGameObjectWithTag("BossTarget").transform;
		global::System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(bossTarget);
		while (enumerator.MoveNext())
		{
			global::System.Object obj = enumerator.Current;
			Transform wayPoint;
			if (!(obj is Transform))
			{
				wayPoint = ((Transform)RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				wayPoint = ((Transform)obj);
			}
			wayPoints.Add(wayPoint);
			UnityRuntimeServices.Update(enumerator, wayPoint);
		}
		// Must follow the lookups above, because Reset uses animationPart and girder.
		Reset();
	}

	public virtual void Reset()
	{
		animationPart.animation.wrapMode = WrapMode.Loop;
		// Higher layers win, so death (3) overrides attacks (0), which override running (-1) and
		// idle (-2).
		animationPart.animation["wave_idle"].layer = -2;
		animationPart.animation["wave_die"].layer = 3;
		animationPart.animation["wave_die"].wrapMode = WrapMode.ClampForever;
		animationPart.animation["wave_run_forward"].layer = -1;
		animationPart.animation["wave_attack_melee1"].layer = 0;
		animationPart.animation["wave_attack_melee2"].layer = 0;
		animationPart.animation["wave_attack_stomp"].layer = 0;
		animationPart.animation["wave_attack_girder_toss"].layer = 0;
		// Plays once; FireGirder times the girder reveal against this clip's length.
		animationPart.animation["wave_attack_girder_toss"].wrapMode = WrapMode.Once;
		mixTransform = this.gameObject.transform.Find("bosswave/waveman/ribs");
		// Limits both punches to the ribs bone and its children, so the upper body punches while
		// lower layers still drive the legs.
		animationPart.animation["wave_attack_melee1"].AddMixingTransform(mixTransform);
		animationPart.animation["wave_attack_melee2"].AddMixingTransform(mixTransform);
		animationPart.animation.Stop();
		animationPart.animation.Play("wave_idle");
		leftFistCollider = ((this.gameObject.transform.Find("bosswave/waveman/ribs/chest/arm_l/forearm_l/hand_l/fingers1_l/fingers2_l/Fist")).gameObject);
		rightFistCollider = ((this.gameObject.transform.Find("bosswave/waveman/ribs/chest/arm_r/forearm_r/hand_r/fingers1_r/fingers2_r/Fist")).gameObject);
		// Fists and the held girder stay hidden except during a punch or a throw.
		DeactivateFists();
		girder.SetActiveRecursively(false);
		state = waveBossState.Attack;
		UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss3Attack"), base.transform.position, Quaternion.identity);
	}

	public virtual void Update()
	{
		if (dead)
		{
			return;
		}
		// With the player dead the boss idles and gets no movement, not even gravity.
		if (playerStats.dead)
		{
			animationPart.animation.Play("wave_idle", PlayMode.StopAll);
			return;
		}
		// Falling below zero snaps back up: at y = -0.1 with initialY 2 the boss is put at y = 2.
		if (!(this.gameObject.transform.position.y >= 0f))
		{
			Vector3 position = this.gameObject.transform.position;
			position.y = initialY;
			this.gameObject.transform.position = position;
		}
		movement = Vector3.zero;
		// Computed once per frame for the handlers; the direction keeps its vertical part, which
		// the handlers flatten.
		distToPlayer = Vector3.Distance(this.gameObject.transform.position, targetPlayer.transform.position);
		directionToPlayer = (targetPlayer.transform.position - base.transform.position).normalized;
		switch (state)
		{
		case waveBossState.Attack:
			UpdateAttack();
			break;
		case waveBossState.Run:
			UpdateRun();
			break;
		}
		// Gravity is added as a fixed velocity, not accumulated: at 60 fps a chasing step is about
		// 0.17 forward and 0.16 down with default gravity.
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		character.Move(movement);
	}

	public virtual void UpdateAttack()
	{
		// The jump timer runs in every Attack frame, even mid-punch or mid-throw.
		jumpTime -= Time.deltaTime;
		if (!(jumpTime >= 0f))
		{
			// Integer Range excludes the maximum, so the next delay is a whole 10 to 14 seconds.
			jumpTime = UnityEngine.Random.Range(10, 15);
			UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss3Attack"), base.transform.position, Quaternion.identity);
			StartCoroutine(JumpToNewSpot());
		}
		// Close range (under 8 units) with no girder throw under way.
		if (!(distToPlayer >= MinAttackDist) && !firingGirder)
		{
			if (!punching)
			{
				punchDelayCount -= Time.deltaTime;
				// Blend toward the player, then zero the y of forward so the boss stays upright;
				// at turnSpeed 10 and 0.016 s it moves about 16% of the way per frame.
				base.transform.forward = Vector3.Lerp(base.transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
				Vector3 forward = base.transform.forward;
				forward.y = 0;
				base.transform.forward = forward;
				movement += base.transform.forward * moveSpeed;
				animationPart.animation.CrossFade("wave_run_forward");
				// After one second of chasing, a punch starts; Punch sets punching before its
				// first yield, so the next frame already takes the punching path.
				if (!(punchDelayCount >= 0f))
				{
					StartCoroutine(Punch());
					punchDelayCount = 1f;
				}
			}
			else
			{
				// While punching, the boss stays in place and the run animation is faded out.
				animationPart.animation.Blend("wave_run_forward", 0f);
			}
		}
		else if (!punching)
		{
			// Far away, or close while a throw is running: turn toward the player without moving
			// and count down to the next throw.
			base.transform.forward = Vector3.Lerp(base.transform.forward, directionToPlayer, Time.deltaTime * turnSpeed);
			Vector3 forward3 = base.transform.forward;
			forward3.y = 0;
			base.transform.forward = forward3;
			girderCount -= Time.deltaTime;
			if (!(girderCount >= 0f))
			{
				// Calls made while a throw is still running do nothing, because FireGirder checks
				// firingGirder.
				girderCount = 3f;
				StartCoroutine(FireGirder());
			}
		}
		else
		{
			animationPart.animation.Blend("wave_run_forward", 0f);
		}
	}

	public virtual global::System.Collections.IEnumerator JumpToNewSpot()
	{
		// Run keeps Update out of UpdateAttack, so no punch or throw starts during the jump.
		state = waveBossState.Run;
		Transform farthestWayPoint = null;
		float maxDist = 0f;
		float dist = default(float);
		global::System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(wayPoints);
		while (enumerator.MoveNext())
		{
			global::System.Object obj = enumerator.Current;
			Transform wayPoint;
			if (!(obj is Transform))
			{
				wayPoint = ((Transform)RuntimeServices.Coerce(obj, typeof(Transform)));
			}
			else
			{
				wayPoint = ((Transform)obj);
			}
			dist = Vector3.Distance(wayPoint.position, this.gameObject.transform.position);
			UnityRuntimeServices.Update(enumerator, wayPoint);
			// Strict comparison keeps the first of several equally far waypoints.
			if (!(dist <= maxDist))
			{
				maxDist = dist;
				farthestWayPoint = wayPoint;
				UnityRuntimeServices.Update(enumerator, wayPoint);
			}
		}
		animationPart.animation.PlayQueued("wave_attack_stomp", QueueMode.PlayNow, PlayMode.StopSameLayer);
		// The teleport comes a quarter of the way into the stomp clip, and the Wave spawns a
		// quarter later; if the boss dies in between, state stays Run.
		yield return new WaitForSeconds(animationPart.animation["wave_attack_stomp"].length / 4f);
		if (!dead)
		{
			this.gameObject.transform.position = farthestWayPoint.position;
			yield return new WaitForSeconds(animationPart.animation["wave_attack_stomp"].length / 4f);
			if (!dead)
			{
				GameObject waveAttack = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Wave"), this.gameObject.transform.position, this.gameObject.transform.rotation));
				animationPart.animation.Blend("wave_attack_stomp", 0f);
				animationPart.animation.Stop("wave_attack_stomp");
				// Hands control back to UpdateAttack, whose jump timer was reset before this jump
				// began.
				state = waveBossState.Attack;
			}
		}
	}

	/// <summary>
	/// Empty, so in Run the boss only moves under gravity.
	/// </summary>
	public virtual void UpdateRun()
	{
	}

	public virtual void LateUpdate()
	{
		if (dead)
		{
		}
	}

	public virtual global::System.Collections.IEnumerator Punch()
	{
		// Ignores calls while a punch is already running.
		if (!punching)
		{
			punching = true;
			ActivateFists();
			// Integer range 0 to 3: melee1 plays one time in four, melee2 three times in four.
			int attackIndex = UnityEngine.Random.Range(0, 4);
			if (attackIndex == 0)
			{
				animationPart.animation.PlayQueued("wave_attack_melee1", QueueMode.PlayNow, PlayMode.StopSameLayer);
				WaveAttack();
			}
			else if (attackIndex == 1 || attackIndex == 2 || attackIndex == 3)
			{
				animationPart.animation.PlayQueued("wave_attack_melee2", QueueMode.PlayNow, PlayMode.StopSameLayer);
				WaveAttack();
			}
			// Waits for melee2's length whichever clip played.
			yield return new WaitForSeconds(animationPart.animation["wave_attack_melee2"].length);
			// Once the boss is dead this step is skipped.
			if (!dead)
			{
				punching = false;
				DeactivateFists();
			}
		}
	}

	public virtual void WaveAttack()
	{
		// Spawns a Wave, then pulls the player toward the boss by 200 / distance units within 50
		// units: at 10 units that is 20 units, at 4 it is 50.
		GameObject waveAttack = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Wave"), this.gameObject.transform.position, this.gameObject.transform.rotation));
		float distance = Vector3.Distance(targetPlayer.transform.position, transform.position);
		if (!(distance >= 50f))
		{
			CharacterController characterController = ((CharacterController)(targetPlayer.GetComponent(typeof(CharacterController))));
			characterController.Move((transform.position - targetPlayer.transform.position).normalized * (200f / distance));
		}
	}

	public virtual global::System.Collections.IEnumerator FireGirder()
	{
		if (!firingGirder)
		{
			// Set before the first yield so UpdateAttack leaves the chase branch at once.
			firingGirder = true;
			animationPart.animation.PlayQueued("wave_attack_girder_toss", QueueMode.PlayNow, PlayMode.StopSameLayer);
			// The held girder shows 0.7 s into the clip and hides 0.1 s before it ends (0.7 +
			// length − 0.8).
			yield return new WaitForSeconds(0.7f);
			if (!dead)
			{
				girder.SetActiveRecursively(true);
				yield return new WaitForSeconds(animationPart.animation["wave_attack_girder_toss"].length - 0.8f);
				if (!dead)
				{
					girder.SetActiveRecursively(false);
					// A thrown copy spawns at the held girder's pose only when not punching and
					// still in Attack; firingGirder clears in both cases.
					if (!punching && state == waveBossState.Attack)
					{
						GameObject girderThrown = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Level3/BossGirder"), girder.transform.position, girder.transform.rotation));
					}
					firingGirder = false;
				}
			}
		}
	}

	public virtual void ActivateFists()
	{
		leftFistCollider.SetActiveRecursively(true);
		rightFistCollider.SetActiveRecursively(true);
	}

	public virtual void DeactivateFists()
	{
		leftFistCollider.SetActiveRecursively(false);
		rightFistCollider.SetActiveRecursively(false);
	}

	public virtual global::System.Collections.IEnumerator Die()
	{
		// Runs once; setting dead at once stops Update and stops pending attack coroutines from
		// continuing.
		if (!dead)
		{
			dead = true;
			UnityEngine.Object.Instantiate(Resources.Load("Boss/Sounds/Boss3Die"), base.transform.position, Quaternion.identity);
			GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
			animationPart.animation.PlayQueued("wave_die", QueueMode.PlayNow, PlayMode.StopAll);
			((PlayerStats)(targetPlayer.GetComponent(typeof(PlayerStats)))).noControl = true;
			((PlayerAttackController)(targetPlayer.GetComponent(typeof(PlayerAttackController)))).NoAttack();
			((PlayerControl)(targetPlayer.GetComponent(typeof(PlayerControl)))).curSpeed = 0;
			// The player faces the boss, and the free-look camera is replaced by LookAtObject,
			// which aims at camera_target from camera_location.
			targetPlayer.transform.LookAt(this.gameObject.transform);
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			UnityEngine.Object.Destroy((FreeLookCamera)(mainCamera.GetComponent(typeof(FreeLookCamera))));
			mainCamera.AddComponent(typeof(LookAtObject));
			LookAtObject look = ((mainCamera.GetComponent(typeof(LookAtObject))) as LookAtObject);
			mainCamera.camera.fieldOfView = 36f;
			look.lookAtObject = ((gameObject.transform.Find("bosswave/camera_target")).gameObject);
			look.positionObject = ((gameObject.transform.Find("bosswave/camera_location")).gameObject);
			// The sequence lasts 17 s: 8 s of death, 3 s of orb pickup, 4 s of victory, then 2 s
			// of the loading screen.
			yield return new WaitForSeconds(8f);
			GameObject orb = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, this.gameObject.transform.rotation));
			orb.transform.parent = this.gameObject.transform.Find("bosswave/orb_position");
			orb.transform.position = Vector3.zero;
			orb.transform.localScale = new Vector3(1f, 1f, 1f);
			// Its final place is the orb_position anchor at unit scale, set through localPosition
			// after parenting.
			orb.transform.localPosition = Vector3.zero;
			targetPlayer.animation.PlayQueued("get_orb", QueueMode.PlayNow);
			yield return new WaitForSeconds(3f);
			// Detached from the boss and told FindPlayer, while the camera follows the orb.
			orb.transform.parent = null;
			orb.SendMessage("FindPlayer");
			targetPlayer.animation.PlayQueued("victory_pose", QueueMode.PlayNow);
			look.lookAtObject = orb;
			yield return new WaitForSeconds(4f);
			ScoreManager.AddScore(ScoreType.boss);
			ScoreManager.SubmitScore();
			PlayerData.UpdateProgress(4);
			PlayerData.UnlockPower(5);
			UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
			yield return new WaitForSeconds(2f);
			Application.LoadLevel("LevelSelect");
		}
	}
}
