/*
 * Mirrors a laser object and its start and end transforms over legacy Unity networking. The owner
 * writes the positions and yaw, and other peers read them into the desired fields. Update snaps
 * non-owned copies to those values and plays a networked attack clip on the nearest player.
 */
using UnityEngine;

public class LaserPowerSync : MonoBehaviour {

	public Transform startTransform;
	public Transform endTransform;
	public Transform objectTransform;
	
	public Vector3 desiredStartPosition;
	public Vector3 desiredEndPosition;
	public Vector3 desiredPosition;
	
	public float lerpSpeed = 10;
	
	public float yRot;



	public GameObject player;

	void Start()
	{
		// Seeding with the scene positions holds non-owned copies still until the first packet
		// arrives.
		desiredStartPosition = startTransform.position;
		desiredEndPosition = endTransform.position;
		desiredPosition = objectTransform.position;

		yRot = objectTransform.rotation.eulerAngles.y;

		this.StartAnimation();
	}	

	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		if (stream.isWriting)
		{
			Vector3 objectPos = objectTransform.position;
			Vector3 startPos = startTransform.position;
			Vector3 endPos = endTransform.position;	
			float yRotation = objectTransform.rotation.eulerAngles.y;
			
			stream.Serialize(ref objectPos);
			stream.Serialize(ref startPos);
			stream.Serialize(ref endPos);
			stream.Serialize(ref yRotation);
		}
		else
		{
			// Reads must keep the writer's order: object, start, end, then yaw.
			stream.Serialize(ref desiredPosition);
			stream.Serialize(ref desiredStartPosition);
			stream.Serialize(ref desiredEndPosition);
			stream.Serialize(ref yRot);
		}
	}
	
	void Update()
	{
		if (networkView.isMine == false)
		{
			objectTransform.position = desiredPosition;
			// Only yaw is sent, so pitch and roll become zero.
			objectTransform.rotation = Quaternion.Euler(0, yRot, 0);
			
			objectTransform.position = desiredPosition;
			startTransform.position = desiredStartPosition;
			endTransform.position = desiredEndPosition;
			
			this.UpdateAnimation();
			
		}
	}
	
	public void StartAnimation()
	{
		// The nearest player is picked once and is not re-picked later.
		player = GetClosestPlayer();
	}
	public void UpdateAnimation()
	{
		if (player != null) {
			player.animation.Stop ("idle_c");
			player.animation.Play ("attack_sustainedNetworked"); 
		}

		
	}

	public GameObject GetClosestPlayer()
	{
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Player"); 
		
		// Players 1000 units or further away leave the result null, and UpdateAnimation then does
		// nothing. Because the comparison is strict, ties keep the first player found.
		float distance = 1000;
		
		float d = 0;
		GameObject go;
		go = null;
		
		foreach(GameObject g in gos)
		{
			d = Vector3.Distance(transform.position, g.transform.position);
			
			if (d < distance)
			{
				go = g;
				distance = d;
			}
		}
		
		return go;
	}
	
}
