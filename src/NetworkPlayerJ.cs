/*
 * Syncs a player's position, velocity and yaw over a NetworkView. The owning instance (isPlayer
 * set true through SetIsRealPlayer) copies its CharacterController velocity each frame and writes
 * it with position and yaw. Remote copies read those values and smooth toward them.
 */
using UnityEngine;

[System.Serializable]
public class NetworkPlayerJ : MonoBehaviour {
	public CharacterController controller;
	
	public Transform playerTransform;
	
	public Vector3 desiredPosition;
	public Vector3 velocity;
	
	public float lerpSpeed = 10;
	
	public float yRot;
	
	public bool isPlayer;
	
	public float veloDrag = .9f;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	public void SetIsRealPlayer (bool isplayer) {
		isPlayer = isplayer;
	}
	
	public void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if(stream.isWriting)
		{
			Vector3 position = this.playerTransform.position;
			Vector3 sentVelocity = this.velocity;
			// Only yaw is sent, so remote copies keep their own pitch and roll.
			float yRotation = this.playerTransform.rotation.eulerAngles.y;
			
			stream.Serialize(ref position);
			stream.Serialize(ref sentVelocity);
			stream.Serialize(ref yRotation);
		}
		else
		{
			// we're reading
			stream.Serialize(ref this.desiredPosition);
			stream.Serialize(ref this.velocity);
			stream.Serialize(ref this.yRot);
		}

	}
	
	// Update is called once per frame
	public void Update () {
		if(!isPlayer)
		{
			playerTransform.position = Vector3.Lerp(playerTransform.position, desiredPosition, Time.deltaTime * lerpSpeed);
			// Extrapolates the target along the last received velocity between updates, and the
			// drag shrinks that velocity each frame: 0.9 leaves about 0.35 of it after ten frames.
			desiredPosition += velocity * Time.deltaTime;
			velocity *= veloDrag;
			Quaternion rotation = playerTransform.rotation;
			Vector3 euler = rotation.eulerAngles;
			euler.y = this.yRot;
			rotation.eulerAngles = euler;
			playerTransform.rotation = rotation;
		}
		else
		{
			velocity = controller.velocity;
		}
	}
	
	public void PlayerDied () {
		GameObject levelManager = GameObject.Find("MultiplayerLevelManager");
		
		levelManager.SendMessage("Died");
	}
}
