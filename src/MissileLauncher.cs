/*
 * Fires a networked missile from the object tagged SpaceCraft on left click; FixedUpdate counts
 * physics steps and each shot resets that count, which limits the fire rate.
 */
using UnityEngine;

[System.Serializable]
public class MissileLauncher : MonoBehaviour {
	public GameObject missile;
	
	public int timer = 0;
	
	public void FixedUpdate (){
		timer+=1;
	}
	
	// Update is called once per frame
	public void  Update (){
		if(Input.GetMouseButtonDown(0) && timer > 10 && GameObject.FindWithTag("SpaceCraft"))
		{
			Vector3 position = new Vector3(0, -.3f, .5f) * 10;
			
			position = GameObject.FindWithTag("SpaceCraft").transform.TransformPoint(position);
			
			GameObject shipMissile = Network.Instantiate(missile, position, GameObject.FindWithTag("SpaceCraft").transform.rotation, 0) as GameObject;
			
			// Stops the missile from hitting the ship that fires it.
			Physics.IgnoreCollision(shipMissile.collider,GameObject.FindWithTag("SpaceCraft").collider);
			
			timer = 0;
		}
	}
}
