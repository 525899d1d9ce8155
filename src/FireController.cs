/*
 * Steers a fire beam attached to a hand. Attach parents it there and collapses the end point onto
 * the start. Update raycasts horizontally along the start's up axis against layer 9 only, and
 * LateUpdate moves the end point to the chosen target and re-tilts the beam after animation has
 * run.
 */
using UnityEngine;

public class FireController : MonoBehaviour {
	public Transform attachTransform;
	private Transform directionTransform;
	public Transform endTransform;
	public Transform startTransform;

	public float hitDist;
	
	public Vector3 targetPosition;
	public Vector3 endPosition;
	public float lagSpeed = 1;
	public float maxDistance = 40;


	public Vector3 targetDirection;
	
	// Use this for initialization
	void Start () {
		animation.Stop ();
	}
	
	public void Attach (Transform t) {
		attachTransform = t;
		gameObject.transform.parent = attachTransform;
		gameObject.transform.localPosition =Vector3.zero;
		startTransform.position = t.position;
		startTransform.localPosition = Vector3.zero;
		
		endTransform.position = startTransform.position;
		endPosition = endTransform.position;
		
		targetPosition = endPosition;
	}

	public void SetEndPoint(Vector3 pos){
	}
	
	// Update is called once per frame
	public void Update () {
		RaycastHit hit = new RaycastHit();
		
		int layerMask = 1 << 9;
		targetDirection = startTransform.up;
		// y is zeroed without renormalising, so the miss distance shrinks: an up axis of (0.6,
		// 0.8, 0) gives direction (0.6, 0, 0) and a target 9 units ahead instead of 15.
		targetDirection.y =0;
		if (Physics.Raycast(startTransform.position, targetDirection, out hit,maxDistance,layerMask)) {
			targetPosition = hit.point;
			hitDist = hit.distance * 1.2f;

		} else {
			targetPosition = startTransform.position + (targetDirection*15);
		}
	}
	
	public void LateUpdate () {
		endPosition = targetPosition;
		endTransform.position = endPosition;
		
		
		if(attachTransform != null){
			gameObject.transform.forward = -attachTransform.right;
			Vector3 newForward = gameObject.transform.forward;
			newForward.y = 1;
			gameObject.transform.forward = newForward;

			Vector3 newRight = gameObject.transform.right;
			newRight.y = -0.05f;
			gameObject.transform.right = newRight;
		}
	}
}
