/*
 * A projectile that moves along direction at moveSpeed every frame, spins about its up axis, and
 * destroys itself after lifeTime seconds. The Fire methods aim it from a firer and mark it as an
 * enemy shot. On contact it damages EnemyStats for a player shot or PlayerStats for an enemy shot.
 * It then scatters off a reflector, passes through an ignore marker, or is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class EnergyBolt : MonoBehaviour {
	public float moveSpeed;
	public float lifeTime;
	public Vector3 direction;
	public float damage;
	public bool enemy;
	
	public EnergyBolt() {
		moveSpeed = 60;
		lifeTime = 10;
		damage = 10;
	}
	
	public virtual void Start() {
	}
	
	public virtual void Fire(Transform firer) {
		// The firer's back, not its forward, is the travel direction; the bolt starts 3 units
		// along it and 1 unit up.
		direction = -firer.forward;
		this.gameObject.transform.position = firer.position + (direction * 3) + new Vector3(0, 1, 0);
		this.transform.up = direction;
		enemy = true;
	}
	
	public virtual void GatlingFire(Transform firer) {
		// Works on the current values: the defaults become damage 5 and speed 90, and each further
		// call compounds.
		damage *= .5f;
		moveSpeed *= 1.5f;
		direction = -firer.forward;
		this.gameObject.transform.position = firer.position + (direction * 3) + new Vector3(0, -2.25f, 0);
		this.transform.up = direction;
		enemy = true;
	}
	
	public virtual void EliteFire(Vector3 aimDirection) {
		// Leaves the position unchanged, so the caller must place the bolt first.
		direction = aimDirection.normalized;
		this.transform.up = direction;
		enemy = true;
	}
	
	public virtual void LateUpdate() {
		this.transform.RotateAround(this.transform.up, 5);
		gameObject.transform.position = gameObject.transform.position + (direction * Time.deltaTime * moveSpeed);
		lifeTime -= Time.deltaTime;
		if ( lifeTime < 0 )
		{
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		// A bolt never passed through a Fire method keeps enemy false, so it hurts enemies rather
		// than the player.
		if ( !enemy )
		{
			EnemyStats enemyStats = (EnemyStats)other.GetComponent(typeof(EnemyStats));
			if ( enemyStats != null )
			{
				enemyStats.GotHit(damage);
			}
		} else 
		{
			PlayerStats playerStats = (PlayerStats)other.GetComponent(typeof(PlayerStats));
			
			if ( playerStats != null )
			{
				playerStats.GotHit(damage);
			}
		}
		
		EnergyBoltReflector isReflector = (EnergyBoltReflector)other.GetComponent(typeof(EnergyBoltReflector));
		if ( isReflector != null )
		{
			
			// The vector is not normalized, so after a reflection the speed scales with its
			// length, from near zero up to moveSpeed.
			direction = Random.insideUnitSphere;
			this.transform.up = direction;
		} else 
		{
			EnergyBoltIgnore isIgnore = (EnergyBoltIgnore)other.GetComponent(typeof(EnergyBoltIgnore));
			if ( isIgnore == null )
			{
				GameObject.Destroy(this.gameObject);
			}
		}
	}

	public virtual void Main() {
	}
	
}
