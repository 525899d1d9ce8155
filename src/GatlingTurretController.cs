/*
 * Gatling turret: idle until the player is in range, then it turns along the horizontal
 * player-to-turret line, opens its doors and fires energy bolts on a countdown; Detonate scores it
 * and stops all of this.
 */
using UnityEngine;

public class GatlingTurretController : MonoBehaviour {
	
	private GameObject player;
								
	public float activeDistance;
	
	public float fireCount;
	public float fireRateInSec;
	public bool dead;
	
	public GatlingTurretController(){
		activeDistance = 50;
		fireRateInSec = 0.15f;
	}
	
	public void Start () {
		player = GameObject.FindWithTag("Player");
		
		// Higher layers take priority, so explode (2) overrides shooting (1), which plays over the
		// door and idle clips (-1).
		animation["explode"].layer = 2;
		
		animation["gatling_shoot"].layer = 1;
		animation["gatling_open_doors"].layer = -1;
		animation["gatling_idle"].layer = -1;
		
		animation["gatling_open_doors"].speed = 0.5f;
		animation.Stop();
		animation.Play("gatling_idle");
	}
	
	public void Update () {
		if (dead) return;
		
		// if get close enough, open doors
		
		var distToPlayer = Vector3.Distance (player.transform.position, gameObject.transform.position);
		
		// Invisibility shrinks the trigger range from activeDistance to 5 units.
		if (distToPlayer < (PlayerStats.Invisible ? 5 : activeDistance)){
			
			animation.CrossFade("gatling_open_doors");
			
			var dir = gameObject.transform.position - player.transform.position;
			dir.y = 0;
			dir.Normalize();
			
			gameObject.transform.forward = dir;
			
			fireCount -= Time.deltaTime;
			
			// fireCount counts down from fireRateInSec (0.15 s), so bolts fire about every 0.15 s
			// while in range.
			if (fireCount < 0){
				fireCount = fireRateInSec;
				fire();
			}
			
		}else{
			animation.Play("gatling_idle");
		}
	}
	
	public void fire(){
		
		animation.CrossFadeQueued("gatling_shoot", 0.1f, QueueMode.PlayNow);
			
		var bullet = Instantiate(Resources.Load("EnergyBoltPrefab"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		
		bullet.SendMessage( "GatlingFire", gameObject.transform);
		
		Physics.IgnoreCollision(gameObject.collider, bullet.collider);
		
	}
	
	public void Detonate () {
		ScoreManager.AddScore (ScoreType.gatlingTurret);
		dead = true;
	}
}
