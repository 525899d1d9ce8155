/*
 * Marker component: an energy bolt that touches an object with it passes through instead of being
 * destroyed.
 */
using UnityEngine;

[System.Serializable]
public class EnergyBoltIgnore : MonoBehaviour {
	
	public EnergyBoltIgnore() {
	}
	
	public virtual void Update() {
	}

	public virtual void Main() {
	}
	
}
