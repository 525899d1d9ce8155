/*
 * Scales this GUITexture's width by the player's health over maxHealth, measured against the width
 * the bar had at the end of its first frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(GUITexture))]
public class PlayerHealthBar : MonoBehaviour {
	private GUITexture gui;
	private PlayerStats characterStats;
	private float maxWidth;
	
	public virtual IEnumerator Start() {
		gui = (GUITexture)this.GetComponent(typeof(GUITexture));
		GameObject character = GameObject.FindGameObjectWithTag("Player");
		characterStats = (PlayerStats)character.GetComponent("PlayerStats");
		// OnGUI leaves the bar alone until maxWidth is read here, since before that maxWidth is
		// still 0.
		yield return new WaitForEndOfFrame();
		maxWidth = gui.pixelInset.width;
	}
	
	public virtual void OnGUI() {
		if ( maxWidth > 0 )
		{
			// Example: health 30 of 120 with a full width of 200 gives 50 pixels; negative health
			// clamps to 0.
			float curWidth = Mathf.Max(0, maxWidth * (characterStats.health / characterStats.maxHealth));
			gui.pixelInset = new Rect(gui.pixelInset.x, gui.pixelInset.y, curWidth, gui.pixelInset.height);
		}
	}
	
	public virtual void Main() {
	}
	
}
