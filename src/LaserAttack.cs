/*
 * Keeps a beam fixed to the player's right hand and moves its end to the nearest enemy hit along
 * it. Attach sets the hand as parent; Update raycasts against layer 9 only, and on a miss the end
 * stays where it was; LateUpdate re-aims the beam each frame.
 */
using UnityEngine;

[System.Serializable]
public class LaserAttack : MonoBehaviour {
	private Transform attachTransform;
	private Vector3 targetPosition = Vector3.zero;
	private Transform directionTransform;
	public Transform coreTransform;
	public Transform endTransform;
	public Transform startTransform;
	private GameObject AttachObject;
	
	public float hitDist;

	
	public virtual void Start () {
		
		
	}
	
	
	public virtual void Attach(GameObject gO) {
		AttachObject = gO;
		attachTransform = gO.transform.Find("christian/ribs/chest/arm_r/forearm_r/hand_r");
		
		transform.parent = attachTransform;
		transform.localPosition = Vector3.zero;
		transform.forward = -AttachObject.transform.right;
		
		// start is at same location
		startTransform.localPosition = Vector3.zero;
		
	}
	
	public virtual void SetEndPoint(Vector3 pos) {
		
	}
	
	
	public virtual void Update () {
		RaycastHit hit = new RaycastHit();
		float maxDistance = 100000;
		int laserlayer = 1 << 9;
		// Does the ray meet an enemy (the enemies' layer, 9)
		if (Physics.Raycast (transform.position, transform.right, out hit, maxDistance, laserlayer) ){
			endTransform.position=hit.point;
			// A hit 10 units away gives hitDist 12.
			hitDist =(hit.distance)*1.2f;
  			
		}	
		
	}
	
	public virtual void LateUpdate () {
		
		
		if (attachTransform != null) {
			transform.forward = -AttachObject.transform.right;
			Vector3 f1 = transform.forward;
			// Forcing forward's y to 1 and right's y to -0.05 tilts the beam off the arm's line.
			f1.y = 1;
			transform.forward = f1;
			Vector3 r1 = transform.right;
			r1.y = -0.05f;
			transform.right = r1;
		}

	
			
			
	}
}
