using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PowerMenuContinueBttn : ButtonAction
{
	/// <summary>
	/// Inside a level this reloads the player's powers, resumes and removes the store. With no
	/// LevelManager it returns to the main menu instead.
	/// </summary>
	public override void OnAction()
	{
		GameObject val = GameObject.FindGameObjectWithTag("Player");
		if ((Object)val != (Object)null)
		{
			val.SendMessage("ReloadPowers", SendMessageOptions.DontRequireReceiver);
		}
		GameObject val2 = GameObject.FindGameObjectWithTag("LevelManager");
		if ((Object)val2 != (Object)null)
		{
			val2.SendMessage("Resume", SendMessageOptions.DontRequireReceiver);
			Object.Destroy((Object)((Component)((Component)this).gameObject.transform.parent).gameObject);
		}
		else
		{
			GameObject.Find("MainMenu").SendMessage("StoreBackButtonPressed");
		}
	}
}
