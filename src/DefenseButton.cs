/*
 * Each frame, every touch on this GUITexture sends Defense to the player's attack controller,
 * which Start finds by the Player tag. A held touch sends Defense again on every frame it stays on
 * the button.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class DefenseButton : MonoBehaviour {
	private GUITexture gui;
	private PlayerAttackController characterAC;
	
	public virtual void Start() {
		gui = (GUITexture)this.GetComponent(typeof(GUITexture));
		GameObject character = GameObject.FindGameObjectWithTag("Player");
		characterAC = (PlayerAttackController)character.GetComponent("PlayerAttackController");
	}
	
	public virtual void Update() {
		int touchCount = Input.touchCount;
		
		for ( int j = 0; j < touchCount; j += 1 )
		{
			Touch touch = Input.GetTouch(j);
			if ( gui.HitTest(touch.position) )
			{
				characterAC.SendMessage("Defense");
			}
		}
	}
	
	public virtual void Main() {
	}
	
}
