using UnityEngine;
using System.Collections;

[System.Serializable]
public class Boss1Trigger : MonoBehaviour {
	
	public IEnumerator OnTriggerEnter(Collider other)
	{
		// Nothing stops the transition from starting again if the player re-enters within the 3
		// seconds.
		if(other.CompareTag("Player"))
		{
			// The three-second wait gives the loading overlay time to show before the scene loads.
			Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f,0.5f,1), Quaternion.identity );
			yield return new WaitForSeconds(3);
			Application.LoadLevel("Boss1Entrance");
		}
	}
}
