/*
 * Drives a spider tank enemy that turns toward the player, keeps inside a band around
 * optimalDistance, and fires energy bolts while the player is within attackDistance. Start caches
 * the player and the tank's EnemyStats before Reset sets up the animations. Each Update either
 * runs the death countdown or steers and moves through the CharacterController.
 */
using UnityEngine;



public class SpiderTankController : MonoBehaviour {
	public GameObject player;
	public PlayerStats playerStats;
	public CharacterController playerCharacterController;
	public CharacterController character;
	public Vector3 movement = Vector3.zero;
	public float runSpeed = 10;
	public float rotateSpeed = 4f;
	public float distToPlayer;
	public Transform mixTransform;
	public Transform tankTransform;
	public Transform playerChestTransform;
	
	private EnemyStats stats;
	private Vector3 initialPos;
	public float attackDistance=100;
	public float alertDistance=200;

	public float optimalDistance=50;
	public float optimalDistanceRange=30;

	public bool moving;
	public float attackCount;
	public float attackInterval = 0.25f;
	private float accuracyModifier;
	public float accuracy=0.25f;
	private float magicAimingValue=0.01f;
	
	private Vector3 fireDirection;
	
	
	// Use this for initialization
	public virtual void Start () {
		gameObject.AddComponent(typeof(ExplosionEffectOnExplode));
		
		tankTransform = transform;
		stats = transform.FindChild("SpiderTankCollider").GetComponent(typeof(EnemyStats)) as EnemyStats;
		character = GetComponent(typeof(CharacterController)) as CharacterController;
		player = GameObject.FindWithTag("Player");
		playerCharacterController = player.GetComponent(typeof(CharacterController)) as CharacterController;
		playerChestTransform = player.transform.Find("christian/ribs");
		playerStats = player.GetComponent(typeof(PlayerStats)) as PlayerStats;
		
		initialPos = transform.position;
		
		Reset();
	}
	
	public virtual void Reset () {
		stats.Reset();

		transform.position = initialPos;
		animation.wrapMode = WrapMode.Loop;
		// Higher layers override lower ones: explode over shoot over move over idle.
		animation["explode"].layer = 1;
		animation["explode"].wrapMode = WrapMode.ClampForever;
		animation["spidertank_shoot"].layer = 0;
		animation["spidertank_move"].layer = -1;
		animation["spidertank_idle"].layer = -2;
		mixTransform = gameObject.transform.Find("Bone009/GUN");
		// The shoot animation applies only to the gun bone and its children, so the legs keep
		// walking while it fires.
		animation["spidertank_shoot"].AddMixingTransform(mixTransform);
		animation.Stop();
		animation.Play("spidertank_idle");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(gameObject.transform.position.y < 0){//just in case the Enemy falls outside level
			stats.dead = true;//just delete
		}
		if (stats.dead) {
			stats.deadCount = stats.deadCount + Time.deltaTime;
			// Three seconds after death, the score is added, Died is sent and the tank is removed.
			if(stats.deadCount > 3){

                ScoreManager.AddScore(ScoreType.spiderTank);
				SendMessage("Died");
				Destroy(gameObject);
			}
			return;
		}
		
		distToPlayer = Vector3.Distance(tankTransform.position,player.transform.position);
		movement = Vector3.zero;
		moving = false;
		
		// An invisible player is only noticed within 5 units.
		if(distToPlayer < (!PlayerStats.Invisible ? alertDistance : 5)){
			Vector3 towards = (player.transform.position - tankTransform.position).normalized;
			towards.y=0;
			tankTransform.forward = Vector3.Lerp(tankTransform.forward, towards, Time.deltaTime*rotateSpeed);
			
			// Still turning by more than 2 degrees counts as moving for the animation.
			if(Vector3.Angle(tankTransform.forward,towards) > 2) moving = true;

			// With optimalDistance 50 and range 30, the tank holds still between 20 and 80 units,
			// advances beyond 80 and backs off below 20.
			if (Mathf.Abs(distToPlayer-optimalDistance) > optimalDistanceRange){
				if (distToPlayer > optimalDistance){//move towards player if above optimalDistance
					movement += tankTransform.forward * runSpeed;
				}else{// else move backwards
					movement -= tankTransform.forward * runSpeed;
				}
			}
			
			if(distToPlayer < attackDistance){
				Attack();
			}
		}
		if (movement.magnitude > 0.1f) moving = true;
					
		movement += Physics.gravity;
		// Scaling the sum by deltaTime makes Move take one frame's step.
		movement *= Time.deltaTime;
		character.Move(movement);
		if (moving)animation.CrossFade("spidertank_move");
		else animation.Blend("spidertank_move",0f);
	}
	
	public virtual void Attack() {
		// attackCount only runs down while the player is within attackDistance.
		attackCount -= Time.deltaTime;
		if(attackCount < 0){//fire the weapon
			attackCount = attackInterval;
			FireBolt();
		}
	}
	
	public virtual void FireBolt ()
	{
		animation.CrossFadeQueued("spidertank_shoot",0.1f, QueueMode.PlayNow);
		accuracyModifier = 1f + Random.Range(-1 * accuracy,accuracy);
		
		// Leads the chest by velocity × distance × 0.01 × a factor in 1±accuracy; at 100 units
		// with accuracy 0.25, that is 0.75 to 1.25 times the velocity.
		fireDirection = playerChestTransform.position + playerCharacterController.velocity*distToPlayer*magicAimingValue*accuracyModifier - mixTransform.position;
		
		// The gun's negative x axis is aimed along the fire direction, and the bolt spawns with
		// that rotation.
		mixTransform.right = -fireDirection;
		
		
		
		GameObject newEnergyBolt;
		newEnergyBolt = Instantiate(Resources.Load("EliteEnergyBoltPrefab"),
			mixTransform.position,mixTransform.rotation)
			as GameObject;
		
		newEnergyBolt.SendMessage("EliteFire",fireDirection);
		
		Physics.IgnoreCollision(gameObject.collider,newEnergyBolt.collider);
	}
	
	public virtual void Die () {
		// Update then counts deadCount up until the tank is removed.
		animation.CrossFadeQueued("explode",0.1f, QueueMode.PlayNow);
		stats.dead = true;
		gameObject.collider.enabled = false;
	}

}
