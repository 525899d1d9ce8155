/*
 * Each physics step a collider carrying EnemyStats stays in this trigger, it is sent GotHit with
 * 7.
 */
using UnityEngine;

[System.Serializable]
public class LaserPowerCollider : MonoBehaviour {
	
	public virtual void OnTriggerStay (Collider other) {
		if (other.gameObject.GetComponent(typeof(EnemyStats)) != null)
			other.gameObject.SendMessage("GotHit", 7);
	
	}
}
