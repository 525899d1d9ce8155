/*
 * Runs the level map. Each frame it raycasts mouse clicks and new touches. BttnPressed then either
 * opens the store for levels past PlayerData.maxLevel, or animates the buttons, moves the camera
 * and loads the chosen level after a transition. loadingLevel blocks input once a load or the
 * store begins, and StoreBackButtonPressed clears it.
 */
using UnityEngine;
using System.Collections;

public class MapController : MonoBehaviour {
	
	public GameObject litePopup;
	public GameObject litePopupObject;
	
	public bool loadingLevel;
	
	public virtual void Awake() {
	}
	
	public virtual void Start() {
		ActuallyStart();
	}
	
	public virtual void ActuallyStart() {
		Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f,0.5f,1), Quaternion.identity);
		// Resets timeScale to 1 so animations and WaitForSeconds run at normal speed on the map.
		Time.timeScale = 1.0f;
	}
	
	public virtual void Update() {
		if (loadingLevel) {
			return;
		}
		checkMouseInput();
		
		int i = Input.touchCount;
		Touch touch = default(Touch);
		if (i > 0) {
			for (int n = 0; n < i; n++) {
				touch = Input.GetTouch(n);
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit = default(RaycastHit);
				// Only a touch in its Began phase counts, and the first hit ends the loop, so
				// touch presses at most one button per frame.
				if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit, 10000f)) {
					GameObject touchedObject = hit.transform.gameObject;
					BttnPressed(touchedObject);
					break;
				}
			}
		}
	}
	
	public virtual void checkMouseInput() {
		if (Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = default(RaycastHit);
			if (Physics.Raycast(ray, out hit, 10000f)) {
				GameObject touchedObject = hit.transform.gameObject;
				BttnPressed(touchedObject);
			}
		}
	}
	
	public virtual void StoreBackButtonPressed() {
		loadingLevel = false;
	}
	
	public virtual void BttnPressed(GameObject touchedObject) {
		LevelButtonController levelController = (LevelButtonController) touchedObject.GetComponent(typeof(LevelButtonController));
		
		if (levelController != null && levelController.levelNumber > PlayerData.maxLevel) {
			// Handle IAP
			PlayerData.ShowStore();
			loadingLevel = true;
		} else {
		// The pressed object scales up, and every other Controls-tagged object loses its bounce
		// and scales down.
		Destroy((ScaleBounce) touchedObject.GetComponent(typeof(ScaleBounce)));
		touchedObject.AddComponent(typeof(ScaleUpFast));
		
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Controls");
		foreach(GameObject controlObject in objects) {
			if (controlObject != touchedObject) {
				Destroy((ScaleBounce) controlObject.GetComponent(typeof(ScaleBounce)));
				controlObject.AddComponent(typeof(ScaleDownFast));
			}
		}
		
		Camera.allCameras[0].SendMessage("SwitchPositions");
		
		if (levelController != null) {
			string levelName = "Level" + levelController.levelNumber.ToString();
			loadingLevel = true;
			
			// Level 1 opens the Cutscene1 scene. Other numbers map directly, so 3 becomes scene
			// Level3.
			if (levelController.levelNumber == 1) {
				levelName = "Cutscene1";
			}
			StartCoroutine(LoadLevel(levelName));
			}
		}
	}
	
	public virtual IEnumerator LoadLevel(string levelName) {
		
		GameObject.Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		// Gives the closing transition 2 seconds before the scene changes.
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(levelName);
		Destroy(gameObject);
	}
	
}
