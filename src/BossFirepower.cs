/*
 * Aims a boss beam. Attach parents the object to a transform and collapses the end point onto the
 * start. Each Update then casts a horizontal ray along the start point's up axis to choose a
 * target, and each LateUpdate moves the end point there and re-tilts the object. On a miss, the
 * target is placed as far ahead as the player currently is, so Start must find a Player-tagged
 * object before Update runs.
 */
using UnityEngine;

public class BossFirepower : MonoBehaviour {
	public Transform attachTransform;
	private Transform directionTransform;
	public Transform endTransform;
	public Transform startTransform;
	public GameObject AttachObject;
	public GameObject player;

	public float hitDist;
	
	public Vector3 targetPosition;
	public Vector3 endPosition;
	public float lagSpeed = 1;
	public float maxDistance = 40;


	public Vector3 targetDirection;
	
	// Use this for initialization
	void Start () {
		player =GameObject.FindGameObjectWithTag("Player");
		if(AttachObject != null)Attach(AttachObject.transform);
	}
	
	public void Attach (Transform t) {
		AttachObject = t.gameObject;
		attachTransform = t;
		gameObject.transform.parent = attachTransform;
		gameObject.transform.localPosition =Vector3.zero;
		startTransform.position = t.position;
		startTransform.localPosition = Vector3.zero;

		gameObject.transform.forward = -AttachObject.transform.right;
		// The end point starts on the start point, so the beam has zero length until the first
		// Update picks a target.
		endTransform.position = startTransform.position;
		endPosition = endTransform.position;
		
		targetPosition = endPosition;
	}

	public void SetEndPoint(Vector3 pos){
	}
	
	// Update is called once per frame
	public void Update () {
		RaycastHit hit = new RaycastHit();
		
		int layerMask = 9;
		targetDirection = startTransform.up;
		// Dropping y keeps the ray level, but the vector is not renormalised, so its length falls
		// below 1 when the up axis is tilted.
		targetDirection.y =0;
		if (Physics.Raycast (startTransform.position, targetDirection, out hit,maxDistance,layerMask)) {
			targetPosition = hit.point;

			hitDist = hit.distance * 1.2f;
		} else {
			// Example: with the player 8 units from the start and a flat direction of length 1,
			// the target lands 8 units ahead; with a direction of length 0.6 it lands 4.8 units
			// ahead.
			targetPosition = startTransform.position + (targetDirection*Vector3.Distance(startTransform.position, player.transform.position));
		
		}
}
	
	public void LateUpdate () {
		endPosition = targetPosition;
		endTransform.position = endPosition;
		
		
		if(attachTransform != null){
			gameObject.transform.forward = -AttachObject.transform.right;
			Vector3 newForward = gameObject.transform.forward;
			newForward.y = 1;
			gameObject.transform.forward = newForward;

			Vector3 newRight = gameObject.transform.right;
			newRight.y = -0.05f;
			gameObject.transform.right = newRight;
		}
	}
}
