using UnityEngine;

public class TornadoDamageCtrl : MonoBehaviour {

	public void OnTriggerEnter (Collider other) {
		// Check for instance of enemy stats
		EnemyStats enemyStats = other.GetComponent<EnemyStats>();
		// Only colliders carrying EnemyStats get knocked down; the broadcast reaches their
		// children too.
		if (enemyStats != null) {
			// Call Knock down
			other.BroadcastMessage("KnockDown", SendMessageOptions.DontRequireReceiver);
		}
	}
}
