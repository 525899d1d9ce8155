// Script to destroy an object on contact with the attack hitbox

using UnityEngine;

public class DestroyController : MonoBehaviour {

	// if the collider of the controller object is triggered
	public void OnTriggerEnter (Collider other) {
		// Check for instance of destroy script
		DestroyableObject destroy = other.GetComponent("DestroyableObject") as DestroyableObject;

		// If it exists then respond
		if (destroy != null)
		{
			// Call explode method on the game object with destroyableObject
			other.SendMessage("Explode");
		}
	}
}
