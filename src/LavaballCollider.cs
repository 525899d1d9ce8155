using UnityEngine;

public class LavaballCollider : MonoBehaviour {
	public float damage=50;

	
	public virtual void  OnTriggerEnter (Collider other) {
		PlayerStats playerStats = other.GetComponent(typeof(PlayerStats)) as PlayerStats;
		// A hit destroys the parent, so this collider must sit on a child of the lava ball.
		if(playerStats != null){//Can be null if player collides with mechanical arm for example
			playerStats.GotHit(damage);
			Destroy(gameObject.transform.parent.gameObject);
		}
	}
}
