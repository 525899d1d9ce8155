/*
 * A component with an empty constructor and an empty, overridable Update.
 */
using UnityEngine;

public class ButtonAnimator : MonoBehaviour {
	
	public ButtonAnimator() {
	}
	
	public virtual void Update() {
	}
}
