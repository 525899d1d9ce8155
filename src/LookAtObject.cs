/*
 * Each frame, moves this object to positionObject and turns it toward lookAtObject; each step runs
 * only when its object is set. mainCamera is fetched from this object at start.
 */
using UnityEngine;

[System.Serializable]
public class LookAtObject : MonoBehaviour {
	public GameObject lookAtObject;
	public GameObject positionObject;
	public Camera mainCamera;
	
	public virtual void Start() {
		mainCamera = this.gameObject.GetComponent("Camera") as Camera;
	}
	
	public virtual void Update() {
		if ( positionObject != null )
		{
			this.gameObject.transform.position = positionObject.transform.position;
		}
		if ( lookAtObject != null )
		{
			Vector3 resultpos = lookAtObject.transform.position;
			// LookAt is skipped when the positions coincide, where there is no direction to face.
			if ( this.transform.position - resultpos != Vector3.zero )
			{
				this.transform.LookAt(resultpos);
			}
		}
	}
	
	public virtual void Main() {
	}
	
}
