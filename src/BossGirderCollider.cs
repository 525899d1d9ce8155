/*
 * Trigger on a thrown girder: touching a PlayerStats holder deals 1.5 × the parent rigidbody's
 * speed as damage, then destroys this object.
 */
using System;
using UnityEngine;

[Serializable]
public class BossGirderCollider : MonoBehaviour
{
	public BossGirderCollider()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		float damage = 1.5f;
		// A speed of 20 gives 30 damage.
		damage *= ((this.collider.gameObject.transform.parent).gameObject.rigidbody.velocity.magnitude);
		PlayerStats playerStats = ((PlayerStats)(other.GetComponent(typeof(PlayerStats))));
		if (playerStats != null)
		{
			playerStats.GotHit(damage);
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
