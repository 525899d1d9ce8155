/*
 * Holds only an empty Start method and adds no behaviour of its own.
 */
using UnityEngine;

public class IgnoreWoosh : MonoBehaviour {
	
	public virtual void Start () {
	}
}
