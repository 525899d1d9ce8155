/*
 * On start, sends Detonate to this object so that an attached blast script fires.
 */
using UnityEngine;

[System.Serializable]
public class BasicExplosion : MonoBehaviour {
	public BasicExplosion() {
	}
	
	public virtual void Start() {
		this.SendMessage("Detonate");
	}

	public virtual void Main() {
	}
	
}
