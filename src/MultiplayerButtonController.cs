/*
 * Keeps the button's material in step with the unlock flag. beingShown records which material is
 * applied, so the renderer is reassigned only when the flag changes.
 */
using UnityEngine;

public class MultiplayerButtonController : MonoBehaviour {
	
	public Material disabledMaterial;
	public Material enabledMaterial;
	
	public bool beingShown = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
			if(PlayerData.multiplayerUnlocked == true && beingShown == false)
			{
				renderer.material = enabledMaterial;
				beingShown = true;
			}
			else if (PlayerData.multiplayerUnlocked == false && beingShown == true)
			{
				renderer.material = disabledMaterial;
				beingShown = false;
				
			}
	
	}
}
