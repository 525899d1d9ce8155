using UnityEngine;

/// <summary>
/// This is the owner-side zombie AI, covering chase, stun, death timing and network destroy.
/// </summary>
[System.Serializable]
public class ZombieLocalController : MonoBehaviour {
public GameObject player;
public PlayerStats playerStats;
public CharacterController character;
public Transform mixTransform;
public Vector3 Direction;
public Vector3 movement;
public float speed=13;
public EnemyStats stats;
private Vector3 initialPos;
public GameObject shadow;
public float playerFindCount;


public void Start() {
	stats = (EnemyStats)GetComponent(typeof(EnemyStats)); // gets the EnemyStatus attached to this game object
	character = (CharacterController)GetComponent(typeof(CharacterController));
   	FindPlayer();
   	
   	shadow = gameObject.transform.FindChild("shadow").gameObject;
   	
   	// The spawn point is saved before Reset, which moves the zombie back to it.
   	initialPos = transform.position; // kidna need this for the zombie respawn
   	Reset();
}

public void UpdatePlayerFinder() {
	playerFindCount -= Time.deltaTime;
	if (playerFindCount < 0) {
		FindPlayer();
	}
}

	public void FindPlayer() {
		// The nearest player is searched for again every 2 seconds, so the target can change to a
		// closer player.
		playerFindCount = 2;
	    GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Player"); // Creates an array of all players
		// This start value means any living player within 1,000,000 units can be chosen.
		float distance = 1000000;
		foreach (GameObject go in gos) { // loop throught the array and gets the closest
			playerStats = (PlayerStats)go.GetComponent(typeof(PlayerStats));
			if (!playerStats.dead) {
				float diff = Vector3.Distance(go.transform.position, gameObject.transform.position);
				if (diff < distance) { 
					distance = diff;
					player = go;
				}
			}
		}
		// This re-reads the stats of the chosen player, if any, because the loop leaves the field set to
		// the last player checked.
		if (player != null) playerStats = (PlayerStats)player.GetComponent(typeof(PlayerStats));
	}
	
	
	
	
	public void Reset() { 	
		
		stats.Reset();

		transform.position = initialPos;

		animation.wrapMode = WrapMode.Loop;
	   	animation["grunt_attack_melee"].layer = 0;
	   	animation["grunt_run_forward"].layer = -1;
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
	   	
	   	mixTransform = this.gameObject.transform.Find("grunt/ribs");
	   	
	   	animation["grunt_attack_melee"].AddMixingTransform (mixTransform);
	   	
	   	animation.Stop();
    	animation.Play("grunt_attack_melee");
    	animation.Play("grunt_run_forward");
		
	}
	


	public void Update () {
    	if (playerStats == null || playerStats.dead) {
    		// If the player is destroyed, get another one
    		FindPlayer();
    	} else {
    	
    	UpdatePlayerFinder();
    	
    	
    	
    	// Falling below y 0 counts as death, so the body gets removed by the same timer.
    	if(gameObject.transform.position.y < 0 ) { // kinda makeshift, prevents zombie from falling through the world
			stats.dead = true;
		}
    	
    	if (stats.dead) {
    		//Wait for dead animation to finish, before destroying gameobject
    		stats.deadCount += Time.deltaTime;
										
    		// The body stays 3 seconds so the death clip can play, then its buffered RPCs are
    		// cleared so late joiners do not receive them.
    		if(stats.deadCount > 3) { 
    			// if animation is done destroy this gameobject (zombie)
    			Network.RemoveRPCs(gameObject.networkView.viewID);
    			Network.Destroy(gameObject);
    		}
	   		
    	} else {
			// Makeshift version of the knockback debuff
	   		//There are intermediate steps where the enemy's stunned, but it should be fine
	   		//for now
	   		if  (stats.stunnedCount > 0) { 
				stats.stunnedCount -= Time.deltaTime; 
				// The flag is set again every frame while stunned, so the synced value stays
				// current.
				stats.stunned = true;  // always update the network variable if its planning to go back to normal. 
			} 
			else {  
				stats.stunned = false;
		    	movement = Vector3.zero;
				transform.LookAt(player.transform);	
			
				//Set flat rotation. Never know if lookAt does a flat rotation so had to do this
				Vector3 flatForward = transform.forward;
				// Removing pitch keeps the zombie upright when the player stands higher or lower.
				flatForward.y = 0;
				transform.forward = flatForward;
		    	// Pursue the player
		    	
		    	animation.CrossFade("grunt_run_forward");
				
		    	Vector3 moveDir = (player.transform.position - transform.position);
		    
		   		moveDir.y = 0;
		   		moveDir.Normalize();
		
				// Steering turns gradually: at 60 fps each frame moves about 1/60 of the way
				// toward the new direction.
				Direction = Vector3.Lerp(Direction, moveDir, Time.deltaTime);	
				movement+= Direction * speed;
				animation.Blend("grunt_attack_melee", 1);
		    	
		    	movement += Physics.gravity;
		    	// Gravity is added before scaling, so both speed and gravity are per second.
		    	movement *= Time.deltaTime;
		    	
		    	character.Move(movement); // moves the gameobject to new position
		    				
				// temporary fix for zombie shadow problem
				// finding ground through raycasting for shadow cast can get costly
				// so, only display the shadow if character is on ground
				if (character.isGrounded) {
					shadow.active = true;
				} else {
					shadow.active = false;
				}
		    }
    	}}
    }

[RPC]
public void Die() {
	gameObject.transform.Find("ZombieAttack").gameObject.collider.enabled = false; // after zombie is dead, change so it cant damage player
	// Random.Range with integers excludes the top value, so the results are 0, 1 or 2.
	var randomIndex = Random.Range(0,3); // randomize death animations
		
	switch(randomIndex) {
		case 0:
			animation.CrossFadeQueued("grunt_die_fallbackward",0.1f,QueueMode.PlayNow);
		    break;
		case 1:
			animation.CrossFadeQueued("grunt_die_fallforward",0.1f,QueueMode.PlayNow);
		    break;
		case 2:
			animation.CrossFadeQueued("grunt_die_inair",0.1f,QueueMode.PlayNow);
			break;
	}
		
	stats.dead = true;
	Transform shadowTransform = gameObject.transform.FindChild("shadow");
	shadowTransform.active = false;	
	
	// Only the owner tells the other peers; RPCMode.All would call this method again at once.
	if (networkView.isMine) networkView.RPC("Die", RPCMode.Others);
	
	// ZombieSync listens for DidDie and stops interpolating the body.
	SendMessage("DidDie");
}

public void Explosion(AngledExplosionBlast exploder) { // has to be in local control so only the owner of the script calls this
	if (stats.dead) { // Zombie doesnt need to be blown by explosion if its dead
		return;
	}
	Vector3 diff = transform.position - exploder.transform.position;
	
	Vector3 dir = diff.normalized;
	dir.y = 0;
	
	float distance = Vector3.Distance(exploder.transform.position,gameObject.transform.position);
	
	float radius = exploder.radius;
	// The force falls off as radius/distance: at half the radius it is doubled.
	float forceMagnitude = radius/distance * exploder.force;
	
	// Negative results are clamped to zero so the blast never pulls the zombie in.
	character.Move(dir * Mathf.Max(forceMagnitude,0.0f));
	
	KnockDown();
}

public void KnockDown() {
	// This stun holds movement for 3.5 seconds while the get-up clip plays.
	stats.Stun(3.5f);
	animation.CrossFadeQueued("grunt_get_up",0.1f,QueueMode.PlayNow);
}

}
