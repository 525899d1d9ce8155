using UnityEngine;
using System.Collections;
[System.Serializable]
public class TurretController : MonoBehaviour {
	
	private GameObject player;
	
	public float activeDistance=50;
	
	public float fireCount;
	public float fireRateInSec=0.5f;
	
	public bool dead;
	
	public virtual void Start () {
		// An object tagged Player must exist by now, because Update reads its position every
		// frame.
		player = GameObject.FindWithTag("Player");
		// Higher layers take priority, so explode overrides fire, and fire overrides the open and
		// idle base.
		animation["explode"].layer = 2;
		animation["turret_fire"].layer = 1;
		animation["turret_open_doors"].layer = -1;
		animation["turret_idle"].layer = -1;
		
		animation["turret_open_doors"].speed = .5f;
		
		animation.Stop();
		animation.Play("turret_idle");
	}
	
	public virtual void Update (){
		
		if(dead)return;
		// An invisible player is only noticed within 5 units instead of activeDistance.
		float distance = Vector3.Distance(player.transform.position, gameObject.transform.position);

		// If the player is far away, stay closed
		if(distance>=((PlayerStats.Invisible)?5:activeDistance)){
			animation.Play("turret_idle");
		} 
		// If the player is close, open
		else{
			// Has to be opened before it can fire
			animation.CrossFade("turret_open_doors");			
			
			// Always look at the player
			Vector3 toTarget = gameObject.transform.position - player.transform.position;
			toTarget.y=0;
			toTarget.Normalize();
			// This eases the turn: at 60 fps each frame closes about a sixth of the remaining gap.
			gameObject.transform.forward = Vector3.Lerp(gameObject.transform.forward, toTarget, Time.deltaTime*10f);
			
			
			// Countdown until it's ready to fire again
			fireCount-=Time.deltaTime;
			
			// When ready, fire
			if(fireCount<=0){
				fireCount=fireRateInSec;
				StartCoroutine(fire());
			}
		}
	}
	
	public virtual IEnumerator fire(){
		animation.CrossFadeQueued("turret_fire",0.1f, QueueMode.PlayNow);
		
		GameObject bolt = (GameObject)Instantiate(Resources.Load("EnergyBoltPrefab"), gameObject.transform.position, gameObject.transform.rotation);
		bolt.SendMessage("Fire", gameObject.transform);

		// The bolt spawns inside the turret, so without this it would collide with the turret
		// itself.
		Physics.IgnoreCollision(gameObject.collider, bolt.collider);

		yield return new WaitForSeconds(2);
	}
	
	public virtual void Detonate(){
		ScoreManager.AddScore(ScoreType.turret);
		dead = true;
	}
}
