/*
 * Every physics step a touching collider takes damage; the enemy flag picks the target, EnemyStats
 * when false and PlayerStats when true.
 */
using UnityEngine;

public class FireCollider : MonoBehaviour {
	public bool enemy;
	public float damage = 2;
	
		void OnTriggerStay (Collider other) {
	if(!enemy){
		var enemyStats = other.GetComponent(typeof(EnemyStats)) as EnemyStats;
		if(enemyStats != null){
			enemyStats.GotHit(damage);
		}
		} else {
	var playerStats = other.GetComponent(typeof(PlayerStats)) as PlayerStats;
		if(playerStats != null){
			playerStats.GotHit(damage);
		}
			
		
		}
	}
	
}
