/*
 * At Start, compares PlayerData.progress with this button's levelNumber to pick the button's look
 * and whether it becomes clickable.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
	
	public GameObject renderObj;
	public Material activeMaterial;
	public int levelNumber;
	public bool levelActive;
	
	public virtual void Start() {

		
		if (PlayerData.progress == levelNumber) {
			 gameObject.AddComponent(typeof(ScaleBounce));
		}
		
		if (PlayerData.progress >= levelNumber) {
			renderObj.renderer.material = activeMaterial;
			levelActive = true;
			
			// The collider is added only to buttons up to the player's progress, so raycasts can
			// hit unlocked buttons.
			SphereCollider sphereCollider = (SphereCollider) gameObject.AddComponent(typeof(SphereCollider));
			sphereCollider.radius = 10;
			sphereCollider.center = new Vector3(0, -20, 13);
		}
		
	}
	
	public virtual void Update() {
		
	}
}
