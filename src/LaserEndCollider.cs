/*
 * Each physics step an object with PlayerStats stays in this trigger, it takes damage, so damage
 * scales with time inside.
 */
using UnityEngine;

[System.Serializable]
public class LaserEndCollider : MonoBehaviour 
{
	public float damage = 5;

	public virtual void OnTriggerStay(Collider other)
	{
		PlayerStats player = (PlayerStats)other.GetComponent(typeof(PlayerStats));
		if (player != null)
			player.GotHit(damage);
	}

    public virtual void Main() { //do not delete this function
    
	}
}
