/*
 * Drives a zombie copy owned by another peer. It only plays animations and toggles the shadow,
 * because ZombieSync moves the body. ZombieAssign enables it on non-owners. Die arrives as the RPC
 * that ZombieLocalController sends from the owner, and DidDie then tells ZombieSync to stop moving
 * the body.
 */
using UnityEngine;

[System.Serializable]
public class ZombieRemoteController : MonoBehaviour {
	
/// <summary>
/// Start does not fetch this, so it must be set in the inspector.
/// </summary>
public CharacterController character;
public Transform mixTransform;
public GameObject shadow;
public bool dead;


public void Start() {
	shadow = gameObject.transform.FindChild("shadow").gameObject;
   	Reset();
}

public void Reset() { 
	
	animation.wrapMode = WrapMode.Loop;
   	animation["grunt_attack_melee"].layer = 0;
   	animation["grunt_run_forward"].layer = -1;
   	animation["grunt_knockedback"].layer = 3;
	animation["grunt_knockedback"].wrapMode = WrapMode.Once;
	animation["grunt_get_up"].layer = 3;
	animation["grunt_get_up"].wrapMode = WrapMode.Once;
	
	animation["grunt_die_fallbackward"].layer = 1;
	animation["grunt_die_fallbackward"].wrapMode = WrapMode.ClampForever;
	animation["grunt_die_fallforward"].layer = 1;
	animation["grunt_die_fallforward"].wrapMode = WrapMode.ClampForever;
	animation["grunt_die_inair"].layer = 1;
	animation["grunt_die_inair"].wrapMode = WrapMode.ClampForever;
   	
   	mixTransform = this.gameObject.transform.Find("grunt/ribs");
   	
   	// Melee is limited to the ribs, so it overlays the run clip on the lower layer.
   	animation["grunt_attack_melee"].AddMixingTransform (mixTransform);
   	
   	animation.Stop();
	animation.Play("grunt_attack_melee");
	animation.Play("grunt_run_forward");
}
		
public void Update () {
    	// Both clips are cross-faded every frame on different layers, so the remote zombie always
    	// shows running while attacking.
    	animation.CrossFade("grunt_run_forward");
	   	animation.CrossFade("grunt_attack_melee");
		   			
		if (character.isGrounded && !dead) {
			shadow.active = true;
		} else {
			shadow.active = false;
		}
}

[RPC]
public void Die() {
	
	gameObject.transform.Find("ZombieAttack").gameObject.collider.enabled = false; // after zombie is dead, change so it cant damage player
	// The integer form excludes 3, so each case 0 to 2 can occur.
	var randomIndex = Random.Range(0,3); // randomize death animations
	
	switch(randomIndex) {
		case 0:
			animation.CrossFadeQueued("grunt_die_fallbackward",0.1f,QueueMode.PlayNow);
		    break;
		case 1:
			animation.CrossFadeQueued("grunt_die_fallforward",0.1f,QueueMode.PlayNow);
		    break;
		case 2:
			animation.CrossFadeQueued("grunt_die_inair",0.1f,QueueMode.PlayNow);
			break;
	}
		
	dead = true;
	Transform shadow = gameObject.transform.FindChild("shadow");
	shadow.active = false;	
	
	SendMessage("DidDie");
}

public void Explosion(AngledExplosionBlast exploder) {
	// The blast's position and force are ignored, because the owner moves the body and ZombieSync
	// copies that movement.
	KnockDown();
}

public void KnockDown() {
	animation.CrossFadeQueued("grunt_get_up",0.1f,QueueMode.PlayNow);
}

}
