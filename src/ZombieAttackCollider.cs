/*
 * Hurts any collider carrying PlayerStats on every physics step it stays inside this trigger.
 */
using UnityEngine;

[System.Serializable]
public class ZombieAttackCollider : MonoBehaviour {

	public float damage = 3;
	
	public void SetDamager(float d) {
		damage = d;
	}
	
	public void OnTriggerStay(Collider other) {
		PlayerStats pstats = other.GetComponent(typeof(PlayerStats)) as PlayerStats;
		if (pstats != null) {
			pstats.GotHit(damage);
		}
	}
}
