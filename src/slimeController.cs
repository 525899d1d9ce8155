/*
 * Calls GotHit with damage on any collider that has PlayerStats, on every physics step it stays
 * inside this trigger.
 */
using UnityEngine;

[System.Serializable]
public class slimeController : MonoBehaviour
{
	public float damage = 2;
	
	
	
	
    void OnTriggerStay(Collider other) {
		
		PlayerStats playerStats =other.GetComponent(typeof(PlayerStats)) as PlayerStats;
		
		if (playerStats!=null){
			
			playerStats.GotHit(damage);	
		}
			
	}
    void Main() {
    }
}
