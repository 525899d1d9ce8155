/*
 * Runs the earth boss's fight: Start gathers the animated child, the player and the children of
 * the BossTarget object, then Reset configures animation clips and enters Attack. Each Update
 * measures distance and direction to the player, lets the state handler add a velocity to
 * movement, then scales it by frame time and moves the CharacterController. In Attack, timers
 * start the Burrow, RockBlast and Punch coroutines; Burrow switches to Run, where bState steps
 * from goingDown to underground to comingUp and back to Attack. The flags punching, rockBlasting
 * and dead are shared between Update and the coroutines so no action restarts while its clip
 * plays. Die runs the once-only death, reward and exit sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Boss6FightController : MonoBehaviour
{
   	public CharacterController playerCharacterController;
	public GameObject animationPart;
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	/// <summary>
	/// Units per second; Update multiplies movement by Time.deltaTime before Move.
	/// </summary>
	public float moveSpeed = 10;
	/// <summary>
	/// Lerp factor per second for turning; at 60 fps each frame closes about 5/60, roughly 8%, of
	/// the gap to the target direction.
	/// </summary>
	public float turnSpeed =  5;
	public float distToPlayer;
	public Vector3 directionToPlayer;
	public GameObject targetPlayer; // Player game object
	public PlayerStats playerStats;
	public earthBossState state; //boss state
	public bool dead;
	/// <summary>
	/// Y captured in Start; Update puts the boss back at this height whenever it drops below zero.
	/// </summary>
	public float initialY;
	public GameObject leftFistCollider;
	public UnityScript.Lang.Array wayPoints;
	public int activeWayPoint;
	/// <summary>
	/// Seconds until the next RockBlast, counted only while the player is within MinAttackDist; the
	/// first comes after 1 second.
	/// </summary>
	public float rockBlastCounter = 1;
	public bool rockBlasting;
	public float MinAttackDist = 50; //min dist when boss can attack
	/// <summary>
	/// Inside this distance the boss backs away and punches; between it and MinAttackDist it only
	/// fades out the back-step clip.
	/// </summary>
	public float maxCloseDist = 10;
	public float attackCounter;
	public bool punching;
	public float punchDelayCount = 1;
	public Vector3 desiredLaserPosition;
	/// <summary>
	/// Seconds of Attack before burrowing; 5 the first time, then redrawn after each burrow.
	/// </summary>
	public float burrowTimer = 5f;
	public burrowState bState;
	/// <summary>
	/// Starts at 0, so the first underground frame goes negative and picks a charge direction at
	/// once.
	/// </summary>
	public float chargeCounter;
	public float chargeCounterMax = 1.4f;
	/// <summary>
	/// Seconds spent underground, counted only in the underground phase; 10 for the first burrow.
	/// </summary>
	public float undergroundTimer = 10f;
	public Vector3 chargeDirection;
	public float chargeSpeed = 50;
	
	// Find the target
		
	public void  Start (){
		
		animationPart = gameObject.transform.FindChild("earthwoman").gameObject;
		initialY = gameObject.transform.position.y;
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		
		playerCharacterController = targetPlayer.GetComponent(typeof(CharacterController)) as CharacterController;
		playerStats =  targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats;
				
		//////////
		wayPoints = new UnityScript.Lang.Array();
				
		Transform wayPoint;
		
		// Walks the direct children of the BossTarget object's transform in order, coercing each
		// to Transform and storing it as a waypoint.
		System.Collections.IEnumerator iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("BossTarget").transform);
    	
		while (iterator.MoveNext()) {
    	    object item = iterator.Current;
    	    if (!(item is Transform)) {
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Transform));
			}
			wayPoint = ((Transform)(item));
			wayPoints.Add(wayPoint);
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, wayPoint);
		}
		
		// Must come after animationPart is found, because Reset configures that object's clips.
		Reset();
	}
	
	public void  Reset (){
		
		//setup initial state
		animationPart.animation.wrapMode = WrapMode.Loop;
	// Higher layers override lower ones: idle at -2 sits under movement at -1, actions at 0
	// override both, and the death clip at 3 overrides everything.
	animationPart.animation["earth_idle"].layer = -2;
		animationPart.animation["earth_die"].layer = 3;
		// ClampForever holds the last death frame instead of ending the clip.
		animationPart.animation["earth_die"].wrapMode = WrapMode.ClampForever;
		
		animationPart.animation["earth_move_forward"].layer = -1;
		animationPart.animation["earth_move_back"].layer = -1;
		
		animationPart.animation["earth_raise_rock_spike"].layer = 0;
		animationPart.animation["earth_melee_attack"].layer = 0;
		animationPart.animation["earth_fling_rocks"].layer = 0;
		animationPart.animation["earth_dive_underground"].layer = 0;
		animationPart.animation["earth_move_underground"].layer = 0;
		animationPart.animation["earth_leave_underground"].layer = 0;

		animationPart.animation["earth_melee_attack"].wrapMode = WrapMode.Once;	
		animationPart.animation["earth_dive_underground"].wrapMode = WrapMode.Once;	
		animationPart.animation["earth_leave_underground"].wrapMode = WrapMode.Once;	
		animationPart.animation["earth_move_underground"].wrapMode = WrapMode.Loop;	
		animationPart.animation["earth_raise_rock_spike"].wrapMode = WrapMode.Once;
		
		
		mixTransform = gameObject.transform.Find("earthwoman/earthwoman/ribs");
	
		animationPart.animation.Stop();
		animationPart.animation.Play("earth_idle");	
		
		leftFistCollider = gameObject.transform.Find("earthwoman/earthwoman/ribs/chest/arm_l/forearm_l/hand_l/fingers_l").gameObject;
			
		//reset
		state = earthBossState.Attack;
		
		//sounds
		Object.Instantiate(Resources.Load("Boss/Sounds/Boss6Attack"),transform.position,Quaternion.identity);
		
	}
	
	// Update is called once per frame
	  public void Update (){
		////////////
		// DEAD?? KEEL OVER // 
		if(dead)return;
		// While the player is dead the boss idles and adds no movement.
		if(playerStats.dead){
			animationPart.animation.Play("earth_idle",PlayMode.StopAll);		
			return;
		}
		
		////////////////
		if(gameObject.transform.position.y < 0){
		// Keeps x and z and restores the starting height.
		gameObject.transform.position = new Vector3(gameObject.transform.position.x,initialY,gameObject.transform.position.z);
		}
		////////
		
		////   movement   ////
		movement = Vector3.zero;
		////////////////
		
		////    KINDA STATES   /////
  	
		distToPlayer = Vector3.Distance(gameObject.transform.position,targetPlayer.transform.position); 
		// This direction still has a vertical part; the handlers flatten the facing afterwards.
		directionToPlayer=(targetPlayer.transform.position-transform.position).normalized;
		
		// The handlers add a velocity in units per second to movement, which was zeroed above.
		switch(state){
			case earthBossState.Attack:
				UpdateAttack();
				break;
			case earthBossState.Run:
				// UpdateRun is started as a new coroutine every frame while in Run; only the
				// first copy in comingUp plays the emerge clip, waits and then sets Attack.
				StartCoroutine_Auto(UpdateRun());
				break;
		}
		///////////
		
		////  APPLY MOVEMENT  //////
		movement *= Time.deltaTime;
		character.Move(movement);
	}
	
	 public void  UpdateAttack (){
		
		////// update burrow //////
		burrowTimer -= Time.deltaTime;
		if(burrowTimer < 0){
			
			// The integer overload of Random.Range excludes the maximum, so the next wait is a
			// whole 5 to 9 seconds.
			burrowTimer = Random.Range(5,10);
			////sounds
			Object.Instantiate(Resources.Load("Boss/Sounds/Boss6Attack"),transform.position,Quaternion.identity);
		
			// The coroutine runs up to its first yield right away, so state is already Run when
			// this frame returns without turning or attacking.
			StartCoroutine_Auto(Burrow());
			return;			
		}
		/////////////////////////
		
		///////// face towards player /////////
		transform.forward = Vector3.Lerp(transform.forward,directionToPlayer,Time.deltaTime*turnSpeed);
		
		///////// NEVER LOOK UP / DOWN /////
		// Zeroing y keeps the boss upright; the lerp alone could tilt it toward a player above or
		// below.
		transform.forward = new Vector3(transform.forward.x,0,transform.forward.z);
		//////////////
		
		if(distToPlayer < MinAttackDist){	
						
			////  RUN AWAY AND ROCK BLAST   ///////
			if(!rockBlasting){
				rockBlastCounter -= Time.deltaTime;				
				if(rockBlastCounter < 0){					
					// rockBlastCounter only counts while rockBlasting is false, so the next blast
					// comes 3 seconds after the raise clip ends.
					StartCoroutine_Auto(RockBlast());
					rockBlastCounter = 3;
				}
								
			}
			
			// Example: with the player 30 away, below 50 but above 10, the back-step clip is faded
			// toward weight 0 and the boss stands still; beyond 50 it only turns.
			if(distToPlayer > maxCloseDist){
				
				animationPart.animation.Blend("earth_move_back",0);
			}else{
				
				animationPart.animation.CrossFade("earth_move_back");
				
				// Steps opposite its facing at moveSpeed, 10 units per second by default, away
				// from the player.
				movement -= transform.forward*moveSpeed;
				
				if(!punching){
					punchDelayCount-=Time.deltaTime;
					if(punchDelayCount < 0){
						StartCoroutine_Auto(Punch());
						// The countdown pauses while punching is true, so the next punch starts
						// about 0.25 seconds after the previous clip ends.
						punchDelayCount = 0.25f;
					}
				}					
				
			}
					
		}
				
		
	}
	
	public IEnumerator  Burrow (){
		// In Run, Update calls UpdateRun, which does nothing in goingDown while the dive clip
		// plays.
		state = earthBossState.Run;
		bState = burrowState.goingDown;		
		
		animationPart.animation.PlayQueued("earth_dive_underground",QueueMode.PlayNow,PlayMode.StopAll);
		yield return new WaitForSeconds(animationPart.animation["earth_dive_underground"].length);
		bState = burrowState.underground;
		
	}
	
	public IEnumerator UpdateRun (){
		switch(bState){
					case burrowState.goingDown:
						break;
					
					case burrowState.underground:
						// The underground case finishes without yielding, so its movement is
						// applied by the same frame's Move.
						UpdateUnderGround();
						break;
					
					case burrowState.comingUp:
						animationPart.animation.PlayQueued("earth_leave_underground",QueueMode.PlayNow,PlayMode.StopAll);
						// Leaves comingUp, so the copies started during the wait do nothing.
						bState = burrowState.goingDown;
						yield return new WaitForSeconds(animationPart.animation["earth_leave_underground"].length);
						state = earthBossState.Attack;
						break;
				}
	}
	
	public void  UpdateUnderGround (){
		
		
		//counter charge
		undergroundTimer-=Time.deltaTime;
		if(undergroundTimer < 0){
			// UpdateRun on the next frame sees comingUp and plays the emerge clip; this frame
			// still charges.
			bState = burrowState.comingUp;
			// The float overload gives 7 to 15 seconds for the next underground stay.
			undergroundTimer = Random.Range(7f,15f);
		}
		
		
		animationPart.animation.CrossFade("earth_move_underground");
		
		
		//charge
		chargeCounter -= Time.deltaTime;
		if(chargeCounter < 0){
			chargeCounter = chargeCounterMax;	
			// The direction is flattened and fixed for chargeCounterMax seconds, so the boss
			// charges in a straight line between re-aims; at 50 units per second it covers 70
			// units per 1.4 second leg.
			chargeDirection = targetPlayer.transform.position - transform.position;
			chargeDirection.y=0;
			chargeDirection.Normalize();
		}
					
		transform.forward = Vector3.Lerp(transform.forward,chargeDirection,Time.deltaTime*turnSpeed);
		
		///////// NEVER LOOK UP / DOWN /////
		transform.forward = new Vector3(transform.forward.x,0,transform.forward.z);
		
		// Travel follows chargeDirection, not the lerped facing, so the path stays straight while
		// the body is still turning.
		movement += chargeDirection*chargeSpeed;		
	}
	
	 public void  LateUpdate (){
		if(dead){
		}
	}
	
	
	 public IEnumerator Punch (){
		
		punching = true;
		
		// StopSameLayer stops only other layer-0 clips, leaving the movement clip on layer -1
		// underneath.
		animationPart.animation.PlayQueued("earth_melee_attack",QueueMode.PlayNow,PlayMode.StopSameLayer);
		yield return new WaitForSeconds(animationPart.animation["earth_melee_attack"].length);
		
		// Cleared after the clip length so UpdateAttack can count down to the next punch.
		punching = false;
		
	}
	
	 public IEnumerator RockBlast (){
		rockBlasting = true;
		//rocks are animated from top of mountain
		animationPart.animation.PlayQueued("earth_raise_rock_spike",QueueMode.PlayNow,PlayMode.StopSameLayer);		
		
		Vector3 rockBlastPos = targetPlayer.transform.position;
		// insideUnitSphere has length below 1, so the offset is under 5 units; the y is then
		// replaced, which leaves only the horizontal spread.
		rockBlastPos+=Random.insideUnitSphere*Random.Range(1f,5f);
		rockBlastPos.y = -11.49653f; //height of mountain
		
		GameObject rockBlast = Instantiate(Resources.Load("Level6/BossEarthAttack"),rockBlastPos,Quaternion.identity)as GameObject;
		
		yield return new WaitForSeconds(animationPart.animation["earth_raise_rock_spike"].length);
		
		
		rockBlasting = false;
	}
	
	 public IEnumerator Die (){
		
		// Later calls exit here; dead also makes Update return at once.
		if(dead) yield break;		
		dead = true;
		
		Instantiate(Resources.Load("Boss/Sounds/Boss6Die"),transform.position,Quaternion.identity);
		
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
		
		animationPart.animation.PlayQueued("earth_die",QueueMode.PlayNow,PlayMode.StopAll);
		
		(targetPlayer.GetComponent(typeof(PlayerStats))as PlayerStats).noControl = true;
		(targetPlayer.GetComponent(typeof(PlayerAttackController))as PlayerAttackController).NoAttack();
		(targetPlayer.GetComponent(typeof(PlayerControl))as PlayerControl).curSpeed = 0;
		
		
		// Turns the player to face the boss for the death cutscene.
		targetPlayer.transform.LookAt(gameObject.transform);
		
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");		
		// Replaces free-look control with a LookAtObject that aims from and at marker children of
		// the boss.
		Destroy(mainCamera.GetComponent(typeof(FreeLookCamera))as FreeLookCamera); 		
		
		mainCamera.AddComponent(typeof(LookAtObject));
		LookAtObject look = mainCamera.GetComponent(typeof(LookAtObject))as LookAtObject;
		
		// A narrower view for the cutscene; the level manager sets 60 for play.
		mainCamera.camera.fieldOfView = 36;
		
		look.lookAtObject = gameObject.transform.Find("earthwoman/camera_target").gameObject;
		look.positionObject = gameObject.transform.Find("earthwoman/camera_location").gameObject;

		// Wait for 8 seconds
		yield return new WaitForSeconds(8);
		///////
		
		////// get orb ///////
		GameObject orb = Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation) as GameObject;
		// Parented to the orb marker; setting localPosition to zero afterwards places it on the
		// marker, overriding the world position set next.
		orb.transform.parent = gameObject.transform.Find("earthwoman/orb_position");
		orb.transform.position = Vector3.zero;
		orb.transform.localScale = new Vector3(1,1,1);
		orb.transform.localPosition = Vector3.zero;
		targetPlayer.animation.PlayQueued("get_orb", QueueMode.PlayNow);
		yield return new WaitForSeconds(3);
		////////

				
		orb.transform.parent = null;		
		// Unparented before FindPlayer so the orb moves independently of the boss.
		orb.SendMessage("FindPlayer");
		/////		
		
		///////
		targetPlayer.animation.PlayQueued("victory_pose", QueueMode.PlayNow);		
		////////
		
		
		// wait a bit..					
			
		look.lookAtObject = orb;		
		
		// The waits of 8, 3, 4 and then 2 seconds put the scene change 17 seconds after Die
		// starts.
		yield return new WaitForSeconds(4);
		
		ScoreManager.AddScore(ScoreType.boss);
		ScoreManager.SubmitScore();
		
		PlayerData.UpdateProgress(7);	
		PlayerData.UnlockPower(8);	
				
		// The loading overlay has 2 seconds to show before the level select scene loads.
		Object.Instantiate(Resources.Load("Transitions/LoadingScreenEnd"),new Vector3(0.5f,0.5f,1),Quaternion.identity);				
		yield return new WaitForSeconds(2);		
		
		//go back to map
		Application.LoadLevel("LevelSelect");
		
	}
	
    void Main() {
    }
}
