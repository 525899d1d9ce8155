/*
 * Damages whatever a thrown object's trigger touches, scaled by the speed of the parent's
 * rigidbody. By default it hits EnemyStats for speed × 2.5. After ToEnemy it hits PlayerStats for
 * speed × 1.25 × 0.35. At speed 10 that is 25 against enemies and 4.375 against players.
 */
using UnityEngine;

[System.Serializable]
public class TekekinesisObjectCollider : MonoBehaviour {

	
private float damageMult = 2.5f;
public bool enemy = false;


public void ToEnemy () {
enemy = true;
// Each call halves the multiplier again, so a second call would leave 0.625.
damageMult *= .5f;
}

public	void OnTriggerEnter ( Collider other) {

	if (enemy)
	{
		PlayerStats otherPlayerStats = other.GetComponent(typeof(PlayerStats)) as PlayerStats; 
		
		if (otherPlayerStats != null )
		{
			// A parent with a rigidbody is required.
			otherPlayerStats.GotHit(transform.parent.rigidbody.velocity.magnitude*damageMult*.35f);
		}
	}
	else
	{
		EnemyStats stats = other.GetComponent(typeof(EnemyStats)) as EnemyStats; 

				if (stats != null)
				{
				
					stats.GotHit(transform.parent.rigidbody.velocity.magnitude*damageMult);

				}
	}
}
}
