/*
 * A button action that pauses through the object tagged LevelManager and opens the power menu; in
 * multiplayer the button destroys itself at start.
 */
using UnityEngine;

[System.Serializable]
public class PauseButtonAction : ButtonAction {
	public override void Start() {
		if ( GameManager.multiplayer )
		{
			Object.Destroy(this.gameObject);
		}
	}
	
	public override void OnAction() {
		GameObject.FindGameObjectWithTag("LevelManager").SendMessage("Pause");
		Object.Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
	}
	
	public override void Main() {
	}
	
}
