/*
 * Deals its damage to any collider carrying EnemyStats, once on entering the trigger and again
 * every physics step it stays inside.
 */
using UnityEngine;

public class EarthCollider : MonoBehaviour {
	public float damage = 50;

	void OnTriggerEnter(Collider other) {
		var enemyStats = other.GetComponent(typeof(EnemyStats)) as EnemyStats;
		if(enemyStats != null){
			enemyStats.GotHit(damage);
		}
	}
	
	void OnTriggerStay (Collider other) {
		var enemyStats = other.GetComponent(typeof(EnemyStats)) as EnemyStats;
		if(enemyStats != null){
			enemyStats.GotHit(damage);
		}
	}
	
}
