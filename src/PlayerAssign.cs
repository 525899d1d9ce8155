/*
 * Sets up a player just created over the network. The owner marks itself as the real player, loads
 * powers and the Controls prefab, and then enables control and attack components after short
 * waits. Remote copies are renamed, marked as non-player and have PlayerStats disabled. SetToRed
 * reaches the host's own player and, on clients, the remote one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerAssign : MonoBehaviour {
	public IEnumerator OnNetworkInstantiate( NetworkMessageInfo msg){
		PlayerStats stats = this.GetComponent("PlayerStats") as PlayerStats;
		
		UDPConnectionGUI serverData = GameObject.Find("Server").GetComponent<UDPConnectionGUI>();
		
		if ( networkView.isMine ) {
			NetworkPlayerJ networkP = this.GetComponent("NetworkPlayerJ") as NetworkPlayerJ;
			
			networkP.SetIsRealPlayer(true);
			
			GameObject powers = GameObject.FindGameObjectWithTag("Powers");
			
			powers.SendMessage("Load");
			
			Instantiate(Resources.Load("Controls"),Vector3.zero,Quaternion.identity);
			
			// Waits until the end of the frame after spawning Controls, then another 0.1 s before
			// enabling attacks.
			yield return new WaitForEndOfFrame();
			
			
			
			PlayerControl ctrls = this.GetComponent("PlayerControl") as PlayerControl;
			
			ctrls.enabled = true;
			
			yield return new WaitForSeconds(.1f);
			
			PlayerAttackController attackCtrl = this.GetComponent("PlayerAttackController") as PlayerAttackController;
			
			attackCtrl.enabled = true;
			
			if(serverData.host)
			{
				BroadcastMessage("SetToRed");
			}
			
			
		} else {
			name += "Remote";
			
			NetworkPlayerJ networkP2 = this.GetComponent("NetworkPlayerJ") as NetworkPlayerJ;
			networkP2.SetIsRealPlayer(false);
			
			stats.enabled = false;
			
			if(!serverData.host)
			{
				BroadcastMessage("SetToRed");
			}
		}
		
	}
}
