/*
 * When a Player-tagged collider with a PlayerAttackController enters the trigger, hands it this
 * orb through GotPowerOrb and destroys the orb across the network.
 */
using UnityEngine;

[System.Serializable]
public class MultiplaterPowerOrbController : MonoBehaviour {
	public powerOrbType orbType;
	
	public void OnTriggerEnter( Collider other){
		if(other.gameObject.tag == "Player")
		{
			PlayerAttackController player = other.gameObject.GetComponent<PlayerAttackController>();
			
			if(player != null)
			{
				player.SendMessage("GotPowerOrb", this);
				Network.Destroy(gameObject);
			}
		}
	}
}
