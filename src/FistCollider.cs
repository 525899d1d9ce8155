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
			// This runs on every physics step of contact, so a lasting touch deals 8 damage each
			// step.
			playerStats.GotHit(fistDamage);
			Vector3 vector2;
			Vector3 vector = (vector2 = (this.gameObject.transform.position - other.transform.position).normalized);
			float y;
			vector.y = (y = 0f);
			Vector3 right;
			vector2 = (right = vector);
			// The player is pushed one unit sideways away from the fist each step, which soon
			// breaks the contact.
			other.gameObject.transform.position -= right;
		}
	}
}
