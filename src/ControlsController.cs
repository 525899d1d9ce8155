/*
 * Has empty Start and Main hooks, so it does nothing at runtime.
 */
using UnityEngine;

[System.Serializable]
public class ControlsController : MonoBehaviour {
	public virtual void Start() {
	}

	public virtual void Main() {
	}
	
}
