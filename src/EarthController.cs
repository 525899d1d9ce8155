/*
 * The coroutine Start removes this effect object 0.24 seconds after it spawns.
 */
using UnityEngine;
using System.Collections;

public class EarthController : MonoBehaviour {
	
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.24f);		
		Destroy(gameObject);
	}
	

}
