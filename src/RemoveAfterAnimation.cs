/*
 * Waits for the "explosion" clip to play out, then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RemoveAfterAnimation : MonoBehaviour {

	public RemoveAfterAnimation() {
	}
	
	public virtual IEnumerator Start() {
		/* calculate the duration of my current animation */
		float animDuration = this.animation["explosion"].length / this.animation["explosion"].speed;
		yield return new WaitForSeconds(animDuration);
		GameObject.Destroy(this.gameObject);
	}

	public virtual void Main() {
	}
	
}
