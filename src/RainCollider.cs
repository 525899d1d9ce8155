using UnityEngine;

[System.Serializable]
public class RainCollider : MonoBehaviour 
{
	public void OnTriggerEnter (Collider other) 
	{
		// Only objects that carry EnemyStats take 50 damage when entering the trigger.
		var enemyState = (EnemyStats)other.gameObject.GetComponent(typeof(EnemyStats));
		if (enemyState != null)
			other.gameObject.SendMessage("GotHit", 50);
	}
}
