/*
 * Sends a zombie's position and yaw from its owner and eases the other copies toward them. A dead
 * copy stops being moved.
 */
using UnityEngine;

[System.Serializable]
public class ZombieSync : MonoBehaviour {
public CharacterController controller;
public Transform objectTransform;
public Vector3 desiredPosition;
public Vector3 velocity;
public float lerpSpeed = 10;
public float yRot;
public bool dead;

public void Start(){
	desiredPosition = objectTransform.position;
	yRot = objectTransform.rotation.eulerAngles.y;
	dead = false;
}	

public float veloDrag = 0.9f;
	
	
public void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
	if (stream.isWriting)
	{
		Vector3 position = objectTransform.position;
		float rotation = objectTransform.rotation.eulerAngles.y;
		
		
		// The reader must deserialize in this same order: position first, then yaw.
		stream.Serialize(ref position);
		stream.Serialize(ref rotation);
		
	} else {
		stream.Serialize(ref desiredPosition);
		stream.Serialize(ref yRot);
	}
	
}

public void Update() {
	if (!networkView.isMine && !dead){ //if object is owned by another client but isnt dead.
		//lerp towards reported position and rotation
		objectTransform.position = Vector3.Lerp(objectTransform.position, desiredPosition, Time.deltaTime * lerpSpeed);
		Quaternion rotation = objectTransform.rotation;
		Vector3 euler = rotation.eulerAngles;
		euler.y = yRot; // only apply Y axis of rotation
		rotation.eulerAngles = euler;
		objectTransform.rotation = rotation;
	}
}

/// <summary>
/// Called through SendMessage by Die, so death animations play without being pulled back to the
/// synced position.
/// </summary>
public void DidDie() {
	dead = true;
}

}
