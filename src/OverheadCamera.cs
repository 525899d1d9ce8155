/*
 * Keeps this camera aimed 1.8 units above the networked player. It looks for that player by name
 * each frame until one exists.
 */
using UnityEngine;

[System.Serializable]
public class OverheadCamera : MonoBehaviour {
public Transform playerTransform;

public void Update() {
	if (playerTransform == null) {
		var player = GameObject.Find("NetworkPlayer(Clone)");
		if (player != null) {
			playerTransform = player.transform;
		}
	} else {
		var pos = playerTransform.position;
		pos.y += 1.8f;
		
		// LookAt with a zero direction has no defined facing, so it is skipped.
		if (transform.position - pos != Vector3.zero) {
			
			transform.LookAt(pos);
		}
	}
}
}
