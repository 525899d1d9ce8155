/*
 * Each frame, eases the camera toward the active position object and turns it to face the look-at
 * target. SwitchPositions retargets the camera to the secondary position.
 */
using UnityEngine;

public class LevelSelectCameraController : MonoBehaviour {
	
	public GameObject lookAtObject;
	public GameObject positionObject;
	public GameObject secondaryPositionObject;
    public GameObject activePositionObject;
	public Camera mainCamera;
	public float lerpSpeed = 0.5f;
	
	public virtual void Start() {
		mainCamera = gameObject.GetComponent("Camera") as Camera;
		activePositionObject = positionObject;
	}
	
	public virtual void Update() {
		if (positionObject != null ) {
			
			// Each frame the camera covers a fraction of the remaining distance: at 50 fps,
			// 0.02*0.5 gives 1%, so the motion slows as it nears the target.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, activePositionObject.transform.position, Time.deltaTime * lerpSpeed);
		}
		
		if (lookAtObject != null) {
			Vector3 targetPosition = lookAtObject.transform.position;
			
			// LookAt is skipped when the camera sits exactly on the target, where no direction
			// exists.
			if (transform.position - targetPosition != Vector3.zero) {
				transform.LookAt(targetPosition);
			}
		}
	}
	
	public virtual void SwitchPositions() {
		
		activePositionObject = secondaryPositionObject;
		
	}
}
