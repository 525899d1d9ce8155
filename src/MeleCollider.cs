/*
 * Damages any touching collider with EnemyStats by damage, 5 by default, every physics step.
 */
using UnityEngine;

public class MeleCollider : MonoBehaviour {
	public float damage = 5;
	
	void OnTriggerStay (Collider other) {
		var enemyStats = other.GetComponent(typeof(EnemyStats)) as EnemyStats;
		if(enemyStats != null){
			enemyStats.GotHit(damage);
		}
	}
}
