/*
 * After the first frame ends, destroys this object unless PlayerData.lite is set.
 */
using UnityEngine;
using System.Collections;

public class TitleLiteController : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		
		yield return new WaitForEndOfFrame();
		if(!PlayerData.lite)
		{
			Destroy(this.gameObject);
		}
	}
}
