/*
 * On release, sends Resume to the LevelManager-tagged object and destroys this button's parent.
 */
using UnityEngine;

public class ContinueBttnAction : ButtonAction
{
	public override void OnAction()
	{
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("Resume");
		
		Destroy(gameObject.transform.parent.gameObject);
	}
}
