/*
 * Applies the assigned custom GUI skin on every GUI pass.
 */
using UnityEngine;

public class BackBttn : MonoBehaviour {
 	public GUISkin customSkin;
	

	void OnGUI() {
		GUI.skin = customSkin;
	}
}
