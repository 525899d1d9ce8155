/*
 * While a collider with a CharacterController stays inside this trigger, it is moved up by
 * blastForce units each physics step, with no scaling by time.
 */
using UnityEngine;

public class UpWooshController : MonoBehaviour {
	public float blastForce = 25; //up forstuck prevention
	
	public virtual void OnTriggerStay(Collider other){
		
		if(other.GetComponent(typeof(CharacterController)) as CharacterController != null){
			CharacterController player = (other.GetComponent(typeof(CharacterController)) as CharacterController);
			player.Move(new Vector3(0,blastForce,0));
		}
	}
}
