using UnityEngine;

[System.Serializable]
public class GruntController : MonoBehaviour {
	// public, editor settable/inspectable variables
	public GameObject player;
	public PlayerStats playerStats;
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	
	public float minAttackDist = 10;	// dist that grunt attacks
	public float minChaseDist = 100;	// dist that runs
	public float minAlertDist = 400;	// dist where the grunt notices the player
	public float minRandomWalkDistance = 25;
	public float runSpeed = 13;
	public float walkSpeed = 3;
	
	// debugging
	public float distToPlayer;
	
	// time spent too close to the player
	public float closeToPlayerCount;
	public float dieAfterCloseToPlayerFor = 2;
	
	// private variables - shouldn't have to set these
	private EnemyStats stats; // override stats - to know when to die
	private Vector3 initialPos;
	public float attackSpeed = 0.5f; 
	public float attackDamage = 10;
  public GameObject shadow;
	public float veloMag;
	private float lastDistToPlayer = 1000000;
	private float CantGetCloserToPlayerCount;
	public Vector3 Direction = Vector3.zero; // lerping so movement is smooth / move over a period of time
	public float newDirectionTimer; // timer to determine when to update desired direction
	public Vector3 desiredRandomWalkDirection;
	
  // called by Unity on start - get reference to player
  public void Start() {
    stats = this.GetComponent(typeof(EnemyStats)) as EnemyStats;
    character = this.GetComponent(typeof(CharacterController)) as CharacterController;
    player = GameObject.FindWithTag("Player");
		shadow = gameObject.transform.FindChild("shadow").gameObject;
    playerStats = player.GetComponent(typeof(PlayerStats)) as PlayerStats;
    initialPos = transform.position;
    Reset();
  }

  // called when the script loads or resets - basically to have ability to resurrect enemies
  public void Reset() {
    stats.Reset();
    transform.position = initialPos;
    // Grunt clips loop by default; knockback, get-up and the deaths set their own wrap modes below.
    animation.wrapMode = WrapMode.Loop;
    animation["grunt_attack_melee"].layer = 0;
    animation["grunt_run_forward"].layer = -1;
    animation["grunt_walk"].layer = -1;
    // Confused plays on layer 1 over movement so stun poses dominate; idle at -2 is below
    // everything.
    animation["grunt_confused"].layer = 1;
    animation["grunt_idle"].layer = -2;
		animation["grunt_confused"].normalizedSpeed = 0.34f;
    // Knockback and get-up on layer 3 override death, confusion and attack.
    animation["grunt_knockedback"].layer = 3;
    animation["grunt_knockedback"].wrapMode = WrapMode.Once;
    animation["grunt_get_up"].layer = 3;
    animation["grunt_get_up"].wrapMode = WrapMode.Once;
		
    animation["grunt_die_fallbackward"].layer = 1;
    animation["grunt_die_fallbackward"].wrapMode = WrapMode.ClampForever;
    animation["grunt_die_fallforward"].layer = 1;
    animation["grunt_die_fallforward"].wrapMode = WrapMode.ClampForever;
    animation["grunt_die_inair"].layer = 1;
    animation["grunt_die_inair"].wrapMode = WrapMode.ClampForever;

		closeToPlayerCount = 0;
		// The melee clip only drives the ribs and below, so the grunt can punch while its legs
		// keep running.
		mixTransform = gameObject.transform.Find("grunt/ribs");
		animation["grunt_attack_melee"].AddMixingTransform(mixTransform);

    animation.Stop();
    animation.Play("grunt_idle");
  }
	
	
	// called every frame - root controller for grunt in terms of chasing player, randomly wandering, etc
	public void Update() {
	  movement = Vector3.zero;
  	// Falling below y 0 counts as death, so grunts knocked off the level still score and are
  	// removed.
  	if (gameObject.transform.position.y < 0) {
			stats.dead = true;
  	}

    if (stats.dead) {
      // die, meaning wait x seconds so can see death animation, and then hide
      stats.deadCount += Time.deltaTime;
      if (stats.deadCount > 3) {
        ScoreManager.AddScore(ScoreType.grunt);
        Destroy(gameObject);
      }
      // Dead grunts keep falling under gravity until removed.
      movement += Physics.gravity;
      movement *= Time.deltaTime;
      character.Move (movement);
    } else if (stats.stunnedCount > 0) {
      // stunned grunt
      stats.stunnedCount -= Time.deltaTime;
      // While stunned, gravity is not applied and the grunt hangs in place.
      stats.stunned = true;
      animation.Blend("grunt_attack_melee", 0.0f);
      animation.Blend("grunt_run_forward", 0.0f);
      animation.CrossFade("grunt_confused");
    } else {
			// not stunned
			animation.Blend("grunt_confused", 0.0f);
			stats.stunned = false;
			
			// Distance is to the player origin, unlike the elite which measures to the chest bone.
			distToPlayer = Vector3.Distance(gameObject.transform.position, player.transform.position);
			
			// dead player should just have grunts stand idle, give player a chance to get more lives
			if (playerStats.dead) {
				animation.Blend("grunt_walk", 0.0f);
				animation.Blend("grunt_attack_melee", 0.0f);
				animation.Blend("grunt_run_forward", 0.0f);
				animation.Play("grunt_idle");
				
				// apply gravity regardless
				movement += Physics.gravity;
				movement *= Time.deltaTime;
				character.Move (movement);				
			} else {
				veloMag = character.velocity.magnitude / runSpeed; // always runforward, never have to use back_up
				// Run clip speed follows actual speed as a fraction of runSpeed, so a blocked
				// grunt runs in place slowly.
				animation["grunt_run_forward"].speed = veloMag;
				
				// chase, attack, or stand still...		
				if (distToPlayer < (!PlayerStats.Invisible ? minAlertDist : 5)) {
					// look at player
					transform.LookAt(player.transform);
					Vector3 forward = transform.forward;
					forward.y = 0;
					transform.forward = forward;					
					
					if (distToPlayer < minChaseDist) {
            animation.CrossFade("grunt_run_forward");
						
						Vector3 newDirection = player.transform.position - transform.position; // desired direction to move to
						newDirection.Normalize(); // so it doesn't speed them up here (they are just going to based off running speed)
						newDirection.y = 0;
						Direction = Vector3.Lerp(Direction, newDirection, Time.deltaTime); // lerping so instant direction changes are smoothed out
						
						movement += Direction * runSpeed;
												
						// Attacks only within chase range, so minAttackDist above minChaseDist has
						// no effect.
						if (distToPlayer < minAttackDist) {
							SendMessage("AttackPlayer");
						} else {
							animation.Blend("grunt_attack_melee", 0.0f);
						}
					} else {
						animation.Blend("grunt_run_forward", 0.0f);
						animation.Blend("grunt_attack_melee", 0.0f);
						animation.Blend("grunt_walk", 0.0f);
					}
				} else {
					animation.Blend("grunt_walk", 0.0f);
					animation.Blend("grunt_attack_melee", 0.0f);
					animation.Blend("grunt_run_forward", 0.0f);
          animation.CrossFade("grunt_idle");
				}			
				
				// apply gravity regardless
				movement += Physics.gravity;
				movement *= Time.deltaTime;
				character.Move (movement);
				
				// shadow toggling
				if (character.isGrounded)
					shadow.active = true;
				else
					shadow.active = false;
			}
		}
	}
	
	
	public void WalkAroundRandomly() {
		animation.CrossFade("grunt_walk");
		
		// use a timer to randomly change direction (remember the same direction) every so often, so not changing direction every time... 
		newDirectionTimer -= Time.deltaTime;
		if (newDirectionTimer < 0) {
			// time for a new direction
			newDirectionTimer = Random.Range(2f, 5f);
			
			if (Vector3.Distance(gameObject.transform.position, initialPos) > minAlertDist) {
				// desire to move back to original spot we were spawned at, since we went too far out
				desiredRandomWalkDirection = initialPos - gameObject.transform.position;
			} else {
				// go in a random, new direction
				desiredRandomWalkDirection = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));
			}
			desiredRandomWalkDirection.Normalize(); // so it doesn't speed them up here (they are just going to be based off walking speed)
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
		
		// Unlike Update, gravity is added after scaling here, so it is applied at full strength
		// per frame.
		movement *= Time.deltaTime;
		movement += Physics.gravity;
		character.Move (movement);
		// A zero Direction here would give a zero forward vector; Update in this class never calls
		// this method.
		transform.forward = Direction; // face the direction i'm going
	}

	void LateUpdate() {
	}


	public void Die() {
		// grunt dies, so play a random death animation
	  // Pick a random death style
		int deathStyle = Random.Range(0,3);
		switch (deathStyle) {
		case 0:
			animation.CrossFadeQueued("grunt_die_fallbackward", 0.1f, QueueMode.PlayNow);
			break;
		case 1:
			animation.CrossFadeQueued("grunt_die_fallforward", 0.1f, QueueMode.PlayNow);
			break;
		case 2:
			animation.CrossFadeQueued("grunt_die_inair", 0.1f, QueueMode.PlayNow);
			break;
		}

    stats.dead = true;
    Transform shadowTransform = gameObject.transform.FindChild("shadow");
    shadowTransform.active = false;
  }
	
  // grunt got hit by explosion and was stunned
  public void Explosion(AngledExplosionBlast exploder) {
    if (stats.dead)
      return;
    
    // go flying
    Vector3 pushDirection = (transform.position - exploder.transform.position).normalized;
    pushDirection.y = 0;
    float distance = Vector3.Distance(exploder.transform.position, gameObject.transform.position);
    float radius = exploder.radius;
    float damage = (radius / distance) * exploder.force;

    // push away from the explosion by the damage amount
    character.Move(pushDirection * Mathf.Max(damage, 0));

    KnockDown();
  }
	
	// stun the grunt and play the get-up animation
	public void KnockDown() {
		// get rekt
		stats.Stun(3.5f);
		animation.CrossFadeQueued("grunt_get_up", 0.1f, QueueMode.PlayNow);
	}
}
