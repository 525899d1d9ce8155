/*
 * On the player's first entry into the trigger, spawns the loading-screen transition, waits three
 * seconds and loads Boss1Entrance; the loading flag blocks repeat entries meanwhile.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Boss1Trigger : MonoBehaviour {
	
	bool loading;
	
	public IEnumerator OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player") && !loading)
		{
			loading = true;
			Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f,0.5f,1), Quaternion.identity );
			yield return new WaitForSeconds(3);
			Application.LoadLevel("Boss1Entrance");
		}
	}
}
