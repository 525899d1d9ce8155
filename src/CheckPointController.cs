/*
 * When the player enters this trigger, it passes its own transform through CheckPointReached,
 * spawns a popup from Resources, and destroys itself so it fires only once.
 */
using UnityEngine;

[System.Serializable]
public class CheckPointController : MonoBehaviour {
	public virtual void OnTriggerEnter(Collider other) {
		if ( other.CompareTag("Player") )
		{
			other.SendMessage("CheckPointReached", this.gameObject.transform);
			Object.Instantiate(Resources.Load("Popups/CheckPointPopup"), new Vector3(0.5f, 0.25f, 1), Quaternion.identity);
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public virtual void Main() {
	}
	
}
