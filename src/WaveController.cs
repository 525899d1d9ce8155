using UnityEngine;
using System.Collections;

public class WaveController : MonoBehaviour {

	public IEnumerator Start () {
		// Doubling the speed makes the explosion play in half its clip length.
		animation["explosion"].speed = 2.0f;

		//wait for centrewave to scale up, then detonate
		yield return new WaitForSeconds (0.1f);
		// Sent after 0.1 s so the wave has scaled up first; nothing is needed to receive it here.
		SendMessage("Detonate");
	}
}
