/*
 * Spawns one of five telekinesis objects at this object's position and rotation after a short
 * delay, then destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TelekinesisController : MonoBehaviour {
public	 float delay = .125f;

public	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		FireObject();
	}

	
public	void FireObject(){
		// Random.Range with int arguments excludes the maximum, so i runs from 1 to 5 and picks
		// Tele1 to Tele5.
		int i = Random.Range(0, 5)+1;
		GameObject obj = null;
		if ( GameManager.multiplayer )
			obj = (GameObject)Network.Instantiate(Resources.Load("TeleObjects/Tele" + i),
        	                      gameObject.transform.position,
        	                      gameObject.transform.rotation, 0);
	else
		obj = (GameObject)Instantiate(Resources.Load("TeleObjects/Tele" + i), gameObject.transform.position, gameObject.transform.rotation);
		Destroy(gameObject);
	}

	
public	void Update () {
	}
}
