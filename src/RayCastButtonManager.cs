/*
 * Sends a Press message to whatever object a touch or mouse-click raycast hits. BackButtonPressed
 * returns to MainMenu by switching the camera and playing a loading transition.
 */
using UnityEngine;
using System.Collections;

public class RayCastButtonManager : MonoBehaviour {

	public bool pressed1;

	public virtual void Awake() {
	}
	
	public virtual void Start() {
	
	}
	
	public virtual void Update() {
		
		int touchCount = Input.touchCount;
		Touch touch = default(Touch);
		if (touchCount > 0) {
			for (int n = 0; n < touchCount; n++) {
				touch = Input.GetTouch(n);
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = default(RaycastHit);
				// Unlike the mouse path, a touch in any phase counts, so a held finger sends Press
				// every frame. The first hit ends the loop.
				if (Physics.Raycast(ray, out hit, 10000f)) {
					GameObject touchedObject = hit.transform.gameObject;
					touchedObject.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
		checkMouseInput();

	}

	public virtual void checkMouseInput() {
		if (Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(ray, out hit, 10000f)) {
				GameObject touchedObject = hit.transform.gameObject;
				touchedObject.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual IEnumerator BackButtonPressed() {
		
		// pressed1 lets the back action run only once, and this class never resets it.
		if (pressed1 == false) {
			pressed1 = true;
			Camera.allCameras[0].SendMessage("SwitchPositions");
			// Waits 1.15 seconds for the camera move before starting the transition.
			yield return new WaitForSeconds(1.15f);
			StartCoroutine(LoadLevel("MainMenu"));
		}
		
	}

	
	public virtual IEnumerator LoadLevel(string levelName) {
		
		GameObject.Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(levelName);
		Destroy(gameObject);
	}

}
