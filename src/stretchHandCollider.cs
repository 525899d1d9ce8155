/*
 * Damages any PlayerStats on a collider inside this trigger, once per physics step for as long as
 * it stays there.
 */
using UnityEngine;

[System.Serializable]
public class stretchHandCollider : MonoBehaviour
 {
	public float damage = 5;
	
	public virtual void OnTriggerStay(Collider other)
    {
        var playerStats = (PlayerStats)other.GetComponent(typeof(PlayerStats));

        if (playerStats != null)
        {
            playerStats.GotHit(damage);
        }
    }

    public virtual void Main()
    {
    }
}
