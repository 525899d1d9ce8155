using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the fight as a loop: run at the player firing tornadoes, charge when close, retreat to a
/// BossTarget, and repeat with faster firing.
/// </summary>
public class BossFightController : MonoBehaviour
{
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	public float runSpeed = 40; // How fast the boss will run towards the player
	public float distToPlayer; // Distance to the player
	public GameObject targetPlayer; // The player that the boss is after
	public PlayerStats playerStats;
	
	public bossState state;
	
	//tornado firing
	public float tornadoFiringSpeed = 2; //how long the boss waits before firing another one, decreases over time
	public float minTornadoFiringSpeed = 0.5f;
	
	public GameObject shadow;
	public GameObject ChargeTornado;
	
	public bool dead = false;
	
	public float initialY;
	
	//charge
	public float masterChargeCount = 10; //keeps track of how long boss chage will last for (how long till it end dash animation needed)
	public float masterChargeCountValue = 10;
	
	public float chargeSpeed = 30; //speed while charging; combined with normal move value(not movement)
	public Vector3 chargeDirection = Vector3.zero; 
	public float chargeCounter; //direction recalculator
	public float chargeCounterMax = 2;
	
	//reset
	public bool needToFindResetDest = true; //to visit and retarget destination(theTwoDestinations) (yesNo prevents infinite looping)
	public Vector3 desiredResetPosition;
	
	public bool tornadoFiring = false;//business control variable
	
	public virtual void Start()
	{
		initialY = gameObject.transform.position.y;
		
		ChargeTornado = gameObject.transform.FindChild("ChargeTornado").gameObject;
		
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		targetPlayer = GameObject.FindGameObjectWithTag("Player");
		playerStats = targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats;
		shadow = gameObject.transform.FindChild("shadow").gameObject;
		
		Reset();
	}
	
	/// <summary>
	/// Sets the animation layers so the higher-layer dash and defeat clips override running and
	/// idle, and the fling clips mix only from the ribs down so throwing can overlay running.
	/// </summary>
	public virtual void Reset()
	{
		// Set up animation mixing
		animation.wrapMode = WrapMode.Loop;
		animation["tornadoman_idle"].layer = -2;
		
		animation["tornadoman_defeat"].layer = 3;
		animation["tornadoman_defeat"].wrapMode = WrapMode.ClampForever;
		
		animation["tornadoman_run_forward"].layer = -1;
		
		animation["tornadoman_start_dash"].layer = 2;
		
		animation["tornadoman_dash_attack"].layer = -1;
		
		animation["tornadoman_end_dash"].layer = 2;
		animation["tornadoman_start_dash"].wrapMode = WrapMode.Once;
		animation["tornadoman_end_dash"].wrapMode = WrapMode.Once;
		
		animation["tornadoman_fling_tornado1"].layer = 0;
		animation["tornadoman_fling_tornado1"].wrapMode = WrapMode.Once;
		animation["tornadoman_fling_tornado2"].layer = 0;
		
		animation["tornadoman_fling_multiple"].layer = 0;
		
		mixTransform = gameObject.transform.Find("tornadoman/ribs");
		
		animation["tornadoman_fling_tornado1"].AddMixingTransform(mixTransform);
		animation["tornadoman_fling_tornado2"].AddMixingTransform(mixTransform);
		animation["tornadoman_fling_multiple"].AddMixingTransform(mixTransform);
		animation.Stop();
		animation.Play("tornadoman_idle");
		
		ChargeTornado.SetActiveRecursively(false);
		
		state = bossState.runAtPlayer;
		// Plays the attack sound once as the fight begins in the run state.
		Instantiate( Resources.Load("Boss/Sounds/Boss1Attack"), transform.position, Quaternion.identity);
	}
	
	public virtual void Update()
	{
		// Once Die has started, Update stops moving the boss so the defeat sequence has control.
		if(dead){ return; } //do nothing when dead
		
		if(playerStats.dead){ //play idle if player have been defeated
			animation.Play("tornadoman_idle", PlayMode.StopAll);
			return;
		}

		// Put the boss back to its initial height if it falls below the ground
		if(gameObject.transform.position.y < 0){
			Vector3 resetPosition = gameObject.transform.position;
			resetPosition.y = initialY;
			gameObject.transform.position = resetPosition;
		}
		
		// Zero out the movement each frame
		movement = Vector3.zero;
		distToPlayer = Vector3.Distance(
			gameObject.transform.position, 
			targetPlayer.transform.position
		);
		
		// Update by state
		switch(state){
		case bossState.runAtPlayer:
			UpdateRun();
			break;
		case bossState.charge:
			UpdateCharge();
			break;
		case bossState.reset: 
			UpdateReset();
			break;
		}
		
		// Add gravity to the boss
		movement += Physics.gravity;
		// Speeds are per second, so the whole move vector is scaled by frame time once here.
		movement *= Time.deltaTime;
		
		// Move the boss
		character.Move(movement);
		
		if( character.isGrounded ) {
			shadow.active = true;
		}else{
			shadow.active = false;
		}
		
	}
	
	public virtual void UpdateRun() {
		transform.LookAt(targetPlayer.transform);
		
		// Flattens the facing so LookAt never tilts the boss up or down toward a player above or
		// below it.
		int tempIntForForwardY = 0;
		Vector3 tempVecForForwardY = transform.forward;
		tempVecForForwardY.y = tempIntForForwardY;
		transform.forward = tempVecForForwardY;
		
		// fire tornadoes while further away than 25
		if(distToPlayer > 25){
			animation.Blend("tornadoman_run_forward", 0);
			// Started every frame, but FireTornado uses tornadoFiring so only one throw runs at a
			// time.
			StartCoroutine(FireTornado());
		}else{ //charge the player
			animation.Blend("tornadoman_run_forward", 0);
			animation.PlayQueued("tornadoman_start_dash", QueueMode.PlayNow);
			
			ChargeTornado.SetActiveRecursively(true);
			
			
			// The first charge frame takes a fresh direction, not the last charge's.
			chargeCounter = 0;
			state = bossState.charge;
			Instantiate( Resources.Load("Boss/Sounds/Boss1Attack"), transform.position, Quaternion.identity );
		}
	}
	
	public virtual void UpdateCharge()
	{
		animation.Blend("tornadoman_run_forward", 0);
		animation.CrossFade("tornadoman_dash_attack", 0);
		
		// The charge direction is recalculated only every chargeCounterMax seconds, e.g. every 2
		// s, so the player can sidestep between updates.
		chargeCounter -= Time.deltaTime;
		if(chargeCounter < 0){
			chargeCounter = chargeCounterMax;
			chargeDirection = (targetPlayer.transform.position - transform.position);
			chargeDirection.y = 0;
			chargeDirection.Normalize();
		}
		
		movement += chargeDirection * chargeSpeed;
		
		// Charge for a while, then reset
		masterChargeCount -= Time.deltaTime;
		// After masterChargeCountValue seconds (10 by default) the charge ends and the counter
		// refills for the next one.
		if (masterChargeCount < 0) {
			masterChargeCount = masterChargeCountValue;
			animation.PlayQueued("tornadoman_end_dash", QueueMode.PlayNow);
			state = bossState.reset;
			
			ChargeTornado.SetActiveRecursively(false);
			
		}
	}

	/// <summary>
	/// Retreats to whichever BossTarget is farther from the player; the target is chosen once per
	/// retreat.
	/// </summary>
	public virtual void UpdateReset() {
		if(needToFindResetDest){
			needToFindResetDest = false;
			// Expects at least two BossTarget objects; only the first two are compared.
			GameObject[] theTwoDestinations = GameObject.FindGameObjectsWithTag("BossTarget");
			
			Vector3 location1 = theTwoDestinations[0].transform.position;
			Vector3 location2 = theTwoDestinations[1].transform.position;
			if(Vector3.Distance(location1, targetPlayer.transform.position) > 
				Vector3.Distance(location2, targetPlayer.transform.position)){ 
					desiredResetPosition = location1;
				}else{
					desiredResetPosition = location2;
				}
		}// if we have not found our reset destinarion yet, we do now
		
		var direction = desiredResetPosition - transform.position;
		direction.Normalize();
		// The vertical part is removed after the first normalize, so the second normalize restores
		// unit length for the flat direction.
		direction.y = 0;
		direction.Normalize();
		movement += direction * runSpeed;
		
		animation.CrossFade("tornadoman_run_forward", 0);
		transform.LookAt( desiredResetPosition ); //rotate to look at the reset destination

		int tempIntForForwardY = 0;
		Vector3 tempVecForForwardY = transform.forward;
		tempVecForForwardY.y = tempIntForForwardY;
		transform.forward = tempVecForForwardY;
		
		//if near the the other side of the boss, then its time to throw tornadoes
		if(Vector3.Distance(desiredResetPosition, transform.position) < 10){
			needToFindResetDest = true;
			state = bossState.runAtPlayer;
			// Each retreat cuts the delay by 0.5: 2, 1.5, 1, 0.5, then no lower.
			if(tornadoFiringSpeed > minTornadoFiringSpeed){ tornadoFiringSpeed -= minTornadoFiringSpeed; }
		}

	}

	// Spawn a tornado and make the boss throw it
	public virtual IEnumerator FireTornado(){
		if(!tornadoFiring){
			tornadoFiring = true;
			animation.PlayQueued("tornadoman_fling_tornado1", QueueMode.PlayNow); 
			
			// Spawn a tornado
			yield return new WaitForSeconds(0.25f);
			Vector3 tempVecForYConstForNow = new Vector3(0, 3, 0); // constant for now y=3
			Vector3 spawnPosition =	gameObject.transform.position + tempVecForYConstForNow;
			GameObject tornado = Instantiate(
				Resources.Load("Powers/TornadoAttack"),
				spawnPosition,
				gameObject.transform.rotation
			) as GameObject;
			// Keeps the tornado from hitting the boss that threw it.
			Physics.IgnoreCollision(tornado.collider, gameObject.collider); // set to follow thrower
			
			// Calc fire again
			yield return new WaitForSeconds(tornadoFiringSpeed);
			tornadoFiring = false;
		}
	}	
	
	public virtual IEnumerator Die() 
	{
		// Die may be triggered more than once; only the first call runs the sequence.
		if(dead){ yield break; }
		dead = true;
		
		Instantiate( Resources.Load("Boss/Sounds/Boss1Die"), transform.position, Quaternion.identity );
		
		GameObject.Find("WindWall").SendMessage("MoveDown");
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("HideControls");
		
		animation.PlayQueued("tornadoman_defeat", QueueMode.PlayNow, PlayMode.StopAll);
		
		ChargeTornado.SetActiveRecursively(false);
		
		//Player stats and power/items blocking
		(targetPlayer.GetComponent(typeof(PlayerStats)) as PlayerStats).noControl = true;
		(targetPlayer.GetComponent(typeof(PlayerAttackController)) as PlayerAttackController).NoAttack();
		(targetPlayer.GetComponent(typeof(PlayerControl)) as PlayerControl).curSpeed = 0;
		targetPlayer.transform.LookAt(gameObject.transform);

		//Boss dead camera pan
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Destroy(mainCamera.GetComponent(typeof(FreeLookCamera)));
		mainCamera.AddComponent(typeof(LookAtObject));
		LookAtObject look = mainCamera.GetComponent(typeof(LookAtObject)) as LookAtObject;
		look.lookAtObject = gameObject.transform.Find("camera_target").gameObject;
		look.positionObject = gameObject.transform.Find("camera_location").gameObject;

		// Removes every object tagged Enemy, which includes the tornadoes already thrown.
		GameObject[] tornados = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject tornado in tornados) Destroy(tornado.gameObject); //kill all other tornados
		
		yield return new WaitForSeconds(8);
		
		GameObject orb = Instantiate(Resources.Load("Powers/PowerOrb"), Vector3.zero, gameObject.transform.rotation) as GameObject; //spawns power up
		orb.transform.parent = gameObject.transform.Find("orb_position"); //put orb near boss
		// Once the orb is parented to orb_position, zero local position puts it exactly at that
		// point.
		orb.transform.position = Vector3.zero;
		orb.transform.localScale = new Vector3(10, 10, 10);
		orb.transform.localPosition =  Vector3.zero;
		
		targetPlayer.animation.PlayQueued("get_orb",QueueMode.PlayNow); //make player look up
		
		yield return new WaitForSeconds(3);
		
		// Detached before FindPlayer so the orb can move on its own toward the player.
		orb.transform.parent = null;
		orb.SendMessage("FindPlayer");
		targetPlayer.animation.PlayQueued("victory_pose",QueueMode.PlayNow); //make player look happy
		
		look.lookAtObject = orb; //pan to orb
		
		yield return new WaitForSeconds(4);
		
		// Score and progress are saved before the transition so leaving the scene cannot skip
		// them.
		ScoreManager.AddScore(ScoreType.boss);
		ScoreManager.SubmitScore();
		PlayerData.UpdateProgress(2); //update progress
		PlayerData.UnlockPower(3);
		
		Instantiate(Resources.Load("Transitions/LoadingScreenEnd"),new Vector3(0.5f,0.5f,1), Quaternion.identity); //start transition
		yield return new WaitForSeconds(2);
		Application.LoadLevel("LevelSelect"); //quit
	}
}
