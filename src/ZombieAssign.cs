using UnityEngine;

/// <summary>
/// This decides once, at network spawn, which controller drives this zombie on this client.
/// </summary>
[System.Serializable]
public class ZombieAssign : MonoBehaviour
{
	public void OnNetworkInstantiate(NetworkMessageInfo msg) {
	    
	    EnemyStats stats = GetComponent("EnemyStats") as EnemyStats;
		ZombieRemoteController remote = GetComponent("ZombieRemoteController") as ZombieRemoteController;
		ZombieLocalController local = GetComponent("ZombieLocalController") as ZombieLocalController;
		
		// Only the owner runs movement and stats, and the others just replay animation.
		if (networkView.isMine) {
			
			local.enabled = true; // Move local controls
			remote.enabled = false; // Animation control sounds to remote controller.
			stats.enabled = true; // Keep auth of the stats script.
			
		} else {
			
			// The suffix keeps remote copies apart from owned ones when searching by name.
			name = name + "Remote";
			local.enabled = false; // Node is remote, shut down scripts without rpc
			remote.enabled = true; // Openup listeners for animations
			stats.enabled = false;
		}
	}
}
