using UnityEngine;


/// <summary>
/// Values 0 to 2 in this order; Strafe casts Random.Range(0, 3) into this enum, so adding or
/// reordering members changes which states can be picked.
/// </summary>
public enum strafeState {
	still,
	left,
	right
}

[System.Serializable]
public class EliteGruntController : MonoBehaviour {
	// public variables - set editor / inspector variables
	public GameObject player;
	public CharacterController playerCharacterController; // need to get this for lead targeting
	public Transform playerChestTransform;
	public PlayerStats playerStats;
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	
	public float minAttackDist = 40;	// dist that elite attacks
	public float strafeDist = 15;		// dist that elite strafes around player
	public float backAwayDist = 10;		// dist the elite backs up if too close
	public float minChaseDist = 100;	// dist that elite runs
	public float minAlertDist = 150;	// dist where the elite notices the player
	public float minRandomWalkDistance = 25;
	public float runSpeed = 20;
	public float walkSpeed = 5;
	public float strafeSpeed = 12;
	
	// debugging only
	public float distToPlayer;
	
	// time spent too close to the player
	public float closeToPlayerCount;
	public float dieAfterCloseToPlayerFor = 2;




	public GameObject shadow;
	
	// private variables - shouldn't have to set these
	private EnemyStats stats; // override stats - to know when to die
	private Vector3 initialPos;
	public float attackSpeed = 0.5f; 
	public float attackDamage = 10;
	public Transform gunTransform;
	public float veloMag;
	private float CantGetCloserToPlayerCount;
	public Vector3 Direction = Vector3.zero; // lerping so movement is smooth / move over a period of time
	public Vector3 newDirection; // desired direction to move to
	public float newDirectionTimer; // timer to determine when to update desired direction
	public Vector3 desiredRandomWalkDirection;
	public strafeState currentStrafeState = strafeState.right;
	public float strafeChangeCount; // var for randomness of strafing
	public string activeStrafeAnimation;
	
	
	
	/// <summary>
	/// Resolves the player, its chest bone and the gun bone by tag and hierarchy path; all of these
	/// must exist or later frames fail on null.
	/// </summary>
	public void Start() {
		// get reference to player
		stats = this.GetComponent(typeof(EnemyStats)) as EnemyStats;
		character = this.GetComponent(typeof(CharacterController)) as CharacterController;
		player = GameObject.FindWithTag("Player");
		playerCharacterController = player.GetComponent(typeof(CharacterController)) as CharacterController;
		playerChestTransform = player.transform.Find("christian/ribs");
		shadow = gameObject.transform.FindChild("shadow").gameObject;
		playerStats = player.GetComponent(typeof(PlayerStats)) as PlayerStats;
		initialPos = transform.position;
		gunTransform = gameObject.transform.Find("Bone001/Bone002/Bone003/Bone006/Bone007");
		Reset();
	}
		

  // called when the script loads or resets - basically to have ability to resurrect enemies
  public void Reset() {
    // Restores the spawn position and animation layers so a resurrected elite starts like a fresh
    // one.
    stats.Reset();

    transform.position = initialPos;
    animation.wrapMode = WrapMode.Loop;
    // The attack sits on a higher layer than movement and idle (-1) so it overrides them, and the
    // mixing transform below limits it to the upper body.
    animation["elite_attack_once"].layer = 0;
    animation["elite_run_forward"].layer = -1;
    animation["elite_walk_forward"].layer = -1;
    animation["elite_back_up"].layer = -1;
    animation["elite_strafe_right"].layer = -1;
    animation["elite_strafe_left"].layer = -1;
    animation["elite_alerted"].layer = -1;
    animation["elite_idle"].layer = -1;
    animation["elite_back_up"].wrapMode = WrapMode.Loop;
    animation["elite_run_forward"].wrapMode = WrapMode.Loop;
    animation["elite_walk_forward"].wrapMode = WrapMode.Loop;
    animation["elite_strafe_right"].wrapMode = WrapMode.Loop;
    animation["elite_strafe_left"].wrapMode = WrapMode.Loop;
    animation["elite_alerted"].wrapMode = WrapMode.ClampForever;
    // Death and knockback use layer 1 so they win over both attack and movement clips.
    animation["elite_die2"].layer = 1;
    animation["elite_die2"].wrapMode = WrapMode.ClampForever;
    animation["elite_die3"].layer = 1;
    animation["elite_die3"].wrapMode = WrapMode.ClampForever;
 		animation["elite_knockback_and_get_up"].layer = 1;
    animation["elite_knockback_and_get_up"].wrapMode = WrapMode.Once;
		closeToPlayerCount = 0;

		mixTransform = gameObject.transform.Find("Bone001/Bone002/Bone003");
		animation["elite_attack_once"].AddMixingTransform(mixTransform);
		
    animation.Stop();
    animation.Play("elite_idle");

    activeStrafeAnimation = "elite_alerted";
  }


  // called every frame - root controller for elite in terms of chasing player, randomly wandering, etc
  public void Update() {
		// shadow toggling
		if (character.isGrounded)
			shadow.active = true;
		else
			shadow.active = false;


    // The elite stays in place for 3 seconds so the death clip can play, then awards score once
    // and is removed.
    if (stats.dead) {
      // die, meaning wait x seconds so can see death animation, and then hide
      stats.deadCount += Time.deltaTime;
      if (stats.deadCount > 3) {
        ScoreManager.AddScore(ScoreType.elite);
        Destroy(gameObject);
      }
    } else { 
      // display distance to player in editor, for debugging
      distToPlayer = Vector3.Distance(gameObject.transform.position, playerChestTransform.position);

      // moveVector - going to determine above or below minimum use of gravity, alert state, etc... 
      movement = Vector3.zero;
      
      // stunned (just one small element of overriding the standard model)
      stats.stunned = false;
      // While stunned no movement is added this frame, but gravity is still applied below.
      if (stats.stunnedCount > 0) {
        stats.stunnedCount -= Time.deltaTime;
        stats.stunned = true;
        // stop all movement animations while stunned
        animation.Blend(activeStrafeAnimation, 0.0f);
  			animation.Blend("elite_walk_forward", 0.0f);	       
  			animation.Blend("elite_run_forward", 0.0f);			
        animation.Blend("elite_back_up", 0.0f);      
        
      } else if (playerStats.dead) {
        WalkAroundRandomly();
      } else {
      veloMag = character.velocity.magnitude/ runSpeed; 


        // when player is within alert range, go through states of attack, chase, walk / stand idle
        if (distToPlayer < (!PlayerStats.Invisible ? minAlertDist : 5)) {
			// look at player and only standard ground player movement
			transform.LookAt(playerChestTransform);
			// Flattens the facing to the horizontal plane so the elite does not tilt when the
			// player's chest is above or below it.
			Vector3 forward = transform.forward;
			forward.y = 0;
			transform.forward = forward;
			
			// attack!				
			if (distToPlayer < minAttackDist) {
				// aim the gun at the player's chest
				gunTransform.right = playerChestTransform.position - gunTransform.position;

			    // Sent every frame in range; the attack coroutine's busy flag limits the fire
			    // rate.
			    SendMessage("AttackPlayer");
			}
			
			// chase
			if (distToPlayer < minChaseDist) {
			    // Ranges are checked closest first: below backAwayDist back off, below strafeDist
			    // strafe, otherwise run in; an inspector setting with strafeDist below
			    // backAwayDist would remove strafing.
			    if (distToPlayer < backAwayDist) {
			    	// too close, back up while facing player
			      animation.Blend(activeStrafeAnimation, 0.0f);
			      animation.Blend("elite_back_up", 0.0f);
			      animation.CrossFade("elite_back_up");
				  
				  newDirection = transform.position - playerChestTransform.position; // desired direction to move to - away from player
				  newDirection.Normalize(); // so it doesn't speed them up here (they are just going to be based off magnitude)
				  newDirection.y = 0;
				  // Lerp with deltaTime turns roughly a full second's worth of frames into the
				  // turn, so direction changes are gradual.
				  Direction = Vector3.Lerp(Direction, newDirection, Time.deltaTime); // lerping so instant direction changes are smoothed out
				  
				  movement += Direction * runSpeed;
			    } else if (distToPlayer < strafeDist) {
			      // in the sweet spot, strafe around the player
			      Strafe();
			    } else {
			      // get within striking distance, running straight ahead
      			  animation.Blend(activeStrafeAnimation, 0.0f);
			      animation.Blend("elite_back_up", 0.0f);
			      animation.CrossFade("elite_run_forward");
				  newDirection = playerChestTransform.position - transform.position; // desired direction to move to - towards player
				  newDirection.Normalize(); // so it doesn't speed them up / slow them down here (they are just going to based off running speed)
				  newDirection.y = 0;
				  Direction = Vector3.Lerp(Direction, newDirection, Time.deltaTime); // lerping so instant direction changes are smoothed out
				  
				  movement += Direction * runSpeed;
			    }
			} else {
				// standard animation state for just standing there when not doing anything special
      			animation.Blend(activeStrafeAnimation, 0.0f);
				animation.Blend("elite_walk_forward", 0.0f);	       
       			animation.Blend("elite_run_forward", 0.0f);			
				animation.Blend("elite_back_up", 0.0f);
			}
		} else {
			// or @ idle state
			animation.Blend(activeStrafeAnimation, 0.0f);
			animation.Blend("elite_walk_forward", 0.0f);	       
       		animation.Blend("elite_run_forward", 0.0f);			
			animation.Blend("elite_back_up", 0.0f);
			animation.Play("elite_idle");
		}
	}

      // apply gravity regardless
      movement += Physics.gravity;
      // Gravity is added before scaling, so it acts as a constant fall speed per frame rather than
      // an acceleration.
      movement *= Time.deltaTime;
      character.Move (movement);
    }
  }
	
		
  // elite mills about randomly
	public void WalkAroundRandomly() {
		animation.Blend(activeStrafeAnimation, 0.0f);
		animation.CrossFade("elite_walk_forward");
		
		// use a timer to randomly change direction (remember the same direction) every so often, so not changing direction every time... 
		newDirectionTimer -= Time.deltaTime;
		if (newDirectionTimer < 0) {
			// time for a new direction
			newDirectionTimer = Random.Range(2f, 5f);
			
			// Walking farther than minAlertDist from the spawn point sends the elite back toward
			// it.
			if (Vector3.Distance(gameObject.transform.position, initialPos) > minAlertDist) {
				// desire to move back to original spot we were spawned at, since we went too far out
				desiredRandomWalkDirection = initialPos - gameObject.transform.position;
			} else {
				// go in a random, new direction
				desiredRandomWalkDirection = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
			}
			// Normalizing a random vector near zero gives zero, so the elite may stand still until
			// the next timer tick.
			desiredRandomWalkDirection.Normalize(); // so it doesn't speed them up here (they are just going to based off walking speed)
			desiredRandomWalkDirection.y = 0;
		}
		Direction = Vector3.Lerp(Direction, desiredRandomWalkDirection, Time.deltaTime); // lerping so instant direction changes are smoothed out
		
		// move in new direction
		if (CantGetCloserToPlayerCount > 0) {
			// sometimes when the enemy is "wall walking", walk really fast so we can get around them
			movement += Direction * runSpeed;			
		} else {
			// walk along path walk
			movement += Direction * walkSpeed;
		}

		// face the direction i'm going
		if (Direction != Vector3.zero)
			transform.forward = Direction;
	}
	
	
	// the strafe animations would look better if the elite didn't mind illusioning a little towards me and away from me as he strafes,
	// but I guess that's a risk you just have to take in the name of gameplay ;)
	public void Strafe() {
		strafeChangeCount -= Time.deltaTime;

		// new random strafe direction only now and then 
		if (strafeChangeCount < 0) {
			strafeChangeCount = Random.Range(.5f, 2);
			currentStrafeState = (strafeState) Random.Range(0, 3);
		}		
		
		// if the player gets past a certain point, strafe back towards the player's side
		if (playerChestTransform.position.z + 7 > gameObject.transform.position.z) {
			if (playerChestTransform.position.x > gameObject.transform.position.x) {
				currentStrafeState = strafeState.left;
			} else {
				currentStrafeState = strafeState.right;
			}
		}

    switch (currentStrafeState) {
      case strafeState.still: {
        activeStrafeAnimation = "elite_alerted";
        break;
      }
      case strafeState.left: {
        activeStrafeAnimation = "elite_strafe_left";
        movement -= transform.right * strafeSpeed;
        break;
      }
      case strafeState.right: {
        movement += transform.right * strafeSpeed;
        activeStrafeAnimation = "elite_strafe_right";
        break;
      }
      default: {
        movement += transform.right * strafeSpeed;
        activeStrafeAnimation = "elite_strafe_right";
        break;
      }
    }
		
		// Slows the strafe clip to 0.7 so feet match strafeSpeed movement; applied to whichever
		// clip was chosen, including the still one.
		animation[activeStrafeAnimation].speed = 0.7f;
		
		animation.Blend("elite_run_forward", 0.0f);			
		animation.Blend("elite_back_up", 0.0f);      
		
		animation.CrossFade(activeStrafeAnimation);
	}
	
	// elite death 
	public void Die() {
		// Range over ints excludes the upper bound, so 0 to 2; cases 0 and 2 both play the same
		// clip.
		int deathStyle = Random.Range(0,3);
		switch (deathStyle) {
		case 0:
			animation.CrossFadeQueued("elite_die2", 0.1f, QueueMode.PlayNow);
			break;
		case 1:
			animation.CrossFadeQueued("elite_die3", 0.1f, QueueMode.PlayNow);
			break;
		case 2:
			// no third death animation for the elite, reuse an existing one
			animation.CrossFadeQueued("elite_die2", 0.1f, QueueMode.PlayNow);
			break;
		}

		stats.dead = true;
	  // Hides the shadow at death, since Update stops toggling it for dead elites.
	  Transform shadowTransform = gameObject.transform.FindChild("shadow");
	  shadowTransform.active = false;
	}
	
	// elite got hit by explosion and was stunned
	public void Explosion(AngledExplosionBlast exploder) {
		// Dead elites ignore explosions so the death clip is not replaced by knockback.
		if (stats.dead)
			return;
		
		// go flying
		Vector3 pushDirection = (transform.position - exploder.transform.position).normalized;
		pushDirection.y = 0;
		float distance = Vector3.Distance(exploder.transform.position, gameObject.transform.position);
		float radius = exploder.radius;
		// Push falls off with distance: radius 10, force 5 at distance 5 pushes 10 units; at
		// distance zero this divides by zero.
		float damage = (radius / distance) * exploder.force;
		
		// push away from the explosion by the damage amount
		character.Move(pushDirection * Mathf.Max(damage, 0));

		KnockDown();
	}
	

	public void KnockDown() {
		// get rekt
		stats.Stun(2.0f);
		animation.CrossFadeQueued("elite_knockback_and_get_up", 0.1f, QueueMode.PlayNow);
	}
}
