/*
 * Destroys its object once the per-frame countdown drops below zero.
 */
using UnityEngine;

public class DestroyAfterTimer : MonoBehaviour {

	public float timer = 2.0f;

	public void Update () {
	    timer = timer - Time.deltaTime;

		if (timer < 0)
	        Destroy (gameObject);
	}
}
