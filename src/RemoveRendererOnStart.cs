/*
 * Removes this object's renderer at Start, leaving it invisible but still present.
 */
using UnityEngine;

[System.Serializable]
public class RemoveRendererOnStart : MonoBehaviour {

	public void Start () {
		if(gameObject.renderer != null)
		Destroy(gameObject.renderer);
	}
}
