/*
 * While a PlayerStats holder stays in the trigger, it takes 8 damage each physics step and is
 * pushed up to one unit horizontally away from the fist.
 */
using System;
using UnityEngine;

[Serializable]
public class FistCollider : MonoBehaviour
{
	private float fistDamage;

	public FistCollider()
	{
		fistDamage = 8f;
	}

	public virtual void OnTriggerStay(Collider other)
	{
		PlayerStats playerStats = ((PlayerStats)(other.GetComponent(typeof(PlayerStats))));
		if (playerStats != null)
		{
			playerStats.GotHit(fistDamage);
			Vector3 push = (this.gameObject.transform.position - other.transform.position).normalized;
			push.y = 0f;
			other.gameObject.transform.position -= push;
		}
	}
}
