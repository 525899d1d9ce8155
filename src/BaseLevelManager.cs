/*
 * Sets up a level. Awake clears the pause state and makes sure a Powers object and a PlayerData
 * object exist, loading each prefab from Resources when nothing with that tag is found. Start then
 * loads the powers, and Pause and Resume stop or restart game time while hiding or showing the
 * controls.
 */
using UnityEngine;

public class BaseLevelManager : MonoBehaviour {

	/// <summary>
	/// This is static, so every level manager shares one pause flag.
	/// </summary>
	public static bool paused = false;
	public GameObject PO;
	public GameObject ctrls;

	public void Awake () {
		Resume ();

		PO = GameObject.FindGameObjectWithTag("Powers");

		if (PO == null) {
			PO = (GameObject)Instantiate(Resources.Load("Powers/PowersObject"), Vector3.zero, Quaternion.identity);
		}

		GameObject playerData = GameObject.FindGameObjectWithTag("PlayerData");
		if (playerData == null) {
			Instantiate(Resources.Load("PlayerData"), new Vector3(0, 0, 0), Quaternion.identity);
		}
	}

	/// <summary>
	/// This relies on Awake having set PO, since Unity runs Awake before Start.
	/// </summary>
	public virtual void Start () {
		(PO.GetComponent<PowersObject>()).Load();
	}

	// Pausing simply pauses Time
	public void Pause () {
		Time.timeScale = 0;
		paused = true;
		HideControls ();
	}

	// Unpausing | Aka Resuming
	public void Resume() {
		Time.timeScale = 1;
		paused = false;
		ShowControls ();
	}

	public virtual void RespawnPlayer () {
	}

	public virtual System.Collections.IEnumerator ActuallyStart () {
		yield break;
	}

	public virtual System.Collections.IEnumerator SwitchToGameMode () {
		yield break;
	}

	public virtual void Main () {
	}

	public void ShowControls () {
		if (ctrls != null)
			ctrls.transform.position = Vector3.zero;
	}

	public void HideControls () {
		// Controls are only looked up here, so ShowControls can bring them back only after a
		// HideControls call or when ctrls is assigned in the Inspector.
		ctrls = GameObject.FindGameObjectWithTag("Controls");
		if (ctrls != null)
			ctrls.transform.position = Vector3.one * 100;
	}
}
