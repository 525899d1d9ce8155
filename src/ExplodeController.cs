/*
 * The coroutine Start removes this explosion object 0.3 seconds after it spawns.
 */
using UnityEngine;
using System.Collections;

public class ExplodeController : MonoBehaviour {
	
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.3f);		
		Destroy(gameObject);
	}
	

}
