using UnityEngine;

/// <summary>
/// This replicates the electric power effect and plays the matching attack on the player nearest to
/// it.
/// </summary>
[System.Serializable]
public class ElectricPowerSync : MonoBehaviour {

public Transform objectTransform;
public Vector3 desiredPosition;
public float lerpSpeed = 10;
public float yRot;
public GameObject player;

public void Start(){
	desiredPosition = objectTransform.position;
	yRot = objectTransform.rotation.eulerAngles.y;
	StartAnimation();
}

// It time sensitive. always keep sending information
// can optimize by pooling in the information and sending at specific intervals.
public void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
	if (stream.isWriting)
	{
		Vector3 position = objectTransform.position;
		float rotation = objectTransform.rotation.eulerAngles.y;
		
		
		stream.Serialize(ref position);
		stream.Serialize(ref rotation);
		
	} else {
		stream.Serialize(ref desiredPosition);
		stream.Serialize(ref yRot);
	}
	
}

public void Update() {

	// Only remote copies follow the stream and drive the caster's animation.
	if (!networkView.isMine){ //if object is owned by another player
		//lerp towards reported position and rotation
		transform.position = Vector3.Lerp(objectTransform.position, desiredPosition, Time.deltaTime * lerpSpeed);
		Quaternion rotation = transform.rotation;
		Vector3 euler = rotation.eulerAngles;
		euler.y = yRot;
		rotation.eulerAngles = euler;
		transform.rotation = rotation;
		
		UpdateAnimation();
	}
}

public void StartAnimation() {
	
	// The caster is taken to be the player closest to the effect when it spawns, and it is never
	// chosen again.
	player = GetClosestPlayer();
	
}

// Orb is just for show so no need to log them in server
public void UpdateAnimation() {
		
	if (player != null) { 
		// The networked clip is played every frame on remote copies, and stopping idle keeps the
		// two from blending.
		player.animation.Stop("idle_c");
		player.animation.Play("attack_sustainedNetworked");
	}
}

public GameObject GetClosestPlayer() {
	GameObject[] gos;
	gos = GameObject.FindGameObjectsWithTag("Player"); // Creates an array of all players
	// Players 1000 units or more away are never chosen, and with none in range the result is null.
	var distance = 1000.0f;
	var diff = 0.0f;
	GameObject closest = null;
	
	foreach (GameObject go in gos) { // loop throught the array and gets the closest
		diff = Vector3.Distance(transform.position,go.transform.position);
		
		if (diff < distance)  {
			closest = go;
			distance = diff;
		}
	}

	return closest;
}

}
