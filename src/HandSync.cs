using UnityEngine;

/// <summary>
/// This replicates both hand positions and directions, and replays the melee animation on the
/// nearby player.
/// </summary>
[System.Serializable]
public class HandSync : MonoBehaviour {

public Transform leftTransform;
public Transform rightTransform;
public Vector3 leftPos;
public Vector3 rightPos;
public Vector3 leftForward;
public Vector3 rightForward;
public GameObject player;

public void Start(){
	StartAnimation();
}

// It time sensitive. always keep sending information
// can optimize by pooling in the information and sending at specific intervals.
public void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {
	// Both branches must serialize the same four fields in the same order, or the reads shift.
	if (stream.isWriting)
	{
		leftPos = leftTransform.position;
		rightPos = rightTransform.position;
		leftForward = leftTransform.forward;
		rightForward = rightTransform.forward;
		
		stream.Serialize(ref leftPos);
		stream.Serialize(ref rightPos);
		stream.Serialize(ref leftForward);
		stream.Serialize(ref rightForward);
		
		
	} else {
		stream.Serialize(ref leftPos);
		stream.Serialize(ref rightPos);
		stream.Serialize(ref leftForward);
		stream.Serialize(ref rightForward);
	}
	
}

public void Update() {

	
	if (!networkView.isMine){ //if object is owned by another player
		// Positions are snapped rather than smoothed.
		leftTransform.position = leftPos;
		rightTransform.position = rightPos;

		// in here,change rotation. look at where their hands are pointing.
		if (leftForward != Vector3.zero)
			leftTransform.forward = leftForward;
		if (rightForward != Vector3.zero)
			rightTransform.forward = rightForward;
			
			
		UpdateAnimation();
		
	}
}

public void StartAnimation() {
	
	// The player is bound once at start, the one nearest to the hands object at that moment.
	player = GetClosestPlayer();
	
}

public void UpdateAnimation() {
		
	if (player!= null) { 
		player.animation.Stop("idle_c");
		// This restarts the networked melee clip every frame on remote copies.
		player.animation.Play("attack_meleeNetworked");
	}

}

public GameObject GetClosestPlayer() {
	GameObject[] gos;
	gos = GameObject.FindGameObjectsWithTag("Player"); // Creates an array of all players
	// Nothing 1000 units or farther counts, and the result is null if no player is in range.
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
