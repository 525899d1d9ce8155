/*
 * Defines only an empty Update, so the component has no runtime effect.
 */
using UnityEngine;

[System.Serializable]
public class Lite : MonoBehaviour {

	public void Update () {
	
	}
}
