/*
 * Drives a beam held on the attached hand that reaches toward the first enemy ahead. Attach
 * parents it and collapses start and end onto the hand. Update casts a flat ray from the start
 * point and stores where the beam should end. LateUpdate, run after every Update, moves the end
 * there, tilts the beam and spins both ends.
 */
using UnityEngine;

[System.Serializable]
public class FreezePowerController : MonoBehaviour {
	
	public Transform attachTransform;
	private Transform directionTransform;
	public Transform endTransform;
	public Transform startTransform;
	public float hitDist;
	public Vector3 targetPosition;
	public Vector3 endPosition;
	public float lagSpeed = 1f;
	public float maxDistance = 40.0f;
	public Vector3 targetDirection;
	
	public virtual void Start () {
		animation["idle"].normalizedSpeed = 0.75f;		
	}
	
	
	public virtual void Attach(Transform t) {
		attachTransform = t;
		gameObject.transform.parent = attachTransform;
		gameObject.transform.localPosition = Vector3.zero;
			
		// Both ends start on the hand, so the beam has no length until the first LateUpdate.
		startTransform.position = t.position;
		startTransform.localPosition = Vector3.zero;
		
		// end is at same location
		endTransform.position = startTransform.position;
		endPosition = endTransform.position;
		targetPosition = endPosition;

	}
	
	public virtual void SetEndPoint(Vector3 pos) {
	}
	
	
	public virtual void Update () {
		RaycastHit hit = new RaycastHit();
        
		// 1 << 9 is 512, a mask that lets the ray hit only layer 9.
		int laserlayer = 1 << 9;
		// Does the ray meet an enemy (the enemies' layer, 9)
	
		targetDirection = startTransform.up;
		// Zeroing y keeps the ray level whatever the hand's tilt.
		targetDirection.y = 0;
		
		if (Physics.Raycast (startTransform.position, targetDirection, out hit, maxDistance, laserlayer) ){
			targetPosition = hit.point;
			// A hit 10 units away gives hitDist 12.
			hitDist = (hit.distance)*1.2f;
		} else {
			// On a miss the end sits 15 times the flattened direction past the start.
			targetPosition = startTransform.position + (targetDirection*15);
			
		}
		
		
	}
	

	public virtual void LateUpdate () {
		endPosition = targetPosition;
		endTransform.position = endPosition;
		
		if (attachTransform != null) {
			gameObject.transform.forward = -attachTransform.right;
			Vector3 f1 = gameObject.transform.forward;
			f1.y = 1;
			gameObject.transform.forward = f1;
			Vector3 r1 = gameObject.transform.right;
			r1.y = -0.05f;
			gameObject.transform.right = r1;
		}
		
		endTransform.RotateAroundLocal(new Vector3(0,0,1), Time.deltaTime*20);
		startTransform.RotateAroundLocal(new Vector3(0,0,1), Time.deltaTime*20);
		
	
			
			
	}
}
