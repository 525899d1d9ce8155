/*
 * Detonate plays the explode animation and disables the collider at once; only when
 * removeAfterExplosion is true does it wait 1.25 seconds and then destroy the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChokePointController : MonoBehaviour {
	public bool removeAfterExplosion;
	private bool Exploded;
	
	public ChokePointController() {
		removeAfterExplosion = true;
	}
	
	public virtual IEnumerator Detonate() {
		Exploded = true;
		this.animation.Play("explode");
		this.gameObject.collider.enabled = false;
		if ( removeAfterExplosion )
		{
			yield return new WaitForSeconds(1.25f);
			GameObject.Destroy(this.gameObject);
		}
	}

	public virtual void Main() {
	}
	
}
