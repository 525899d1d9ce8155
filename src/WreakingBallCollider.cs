using UnityEngine;

public class WreakingBallCollider : MonoBehaviour {
	
	// this component sits on the collider which moves around
	public float damage;
	
	public WreakingBallCollider(){
		// 101 is one more than 100, so a single hit costs more than 100 health.
		damage = 101;
	}
	
	public void OnTriggerEnter(Collider other) {		
		var ps = other.GetComponent<PlayerStats>();
		if (ps != null) ps.GotHit(damage);
	}
}
