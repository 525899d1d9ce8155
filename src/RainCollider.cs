/*
 * Sends GotHit with 50 to any object entering this trigger that has an EnemyStats component; other
 * objects are ignored.
 */
using UnityEngine;

[System.Serializable]
public class RainCollider : MonoBehaviour 
{
	public void OnTriggerEnter (Collider other) 
	{
		var enemyStats = (EnemyStats)other.gameObject.GetComponent(typeof(EnemyStats));
		if (enemyStats != null)
			other.gameObject.SendMessage("GotHit", 50);
	}
}
