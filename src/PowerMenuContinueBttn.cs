/*
 * Closes the power menu. It tells the player to reload powers, then resumes the level manager and
 * destroys the menu's parent or, with no level manager, notifies MainMenu instead.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PowerMenuContinueBttn : ButtonAction
{
	public override void OnAction()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
		{
			player.SendMessage("ReloadPowers", SendMessageOptions.DontRequireReceiver);
		}
		GameObject levelManager = GameObject.FindGameObjectWithTag("LevelManager");
		if (levelManager != null)
		{
			levelManager.SendMessage("Resume", SendMessageOptions.DontRequireReceiver);
			Object.Destroy(gameObject.transform.parent.gameObject);
		}
		else
		{
			GameObject.Find("MainMenu").SendMessage("StoreBackButtonPressed");
		}
	}
}
