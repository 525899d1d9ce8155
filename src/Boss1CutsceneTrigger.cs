/*
 * When an object tagged Player enters this trigger, the Level1 scene is loaded.
 */
using UnityEngine;

public class Boss1CutsceneTrigger : MonoBehaviour {
	public virtual void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("Player")){
			Application.LoadLevel("Level1");
		}
	}
}
