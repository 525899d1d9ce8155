/*
 * Start parents this object, at zero local offset, to the ribs bone of the nearest Player-tagged
 * object; players 1000 units or farther away are ignored.
 */
using UnityEngine;

public class EmitterController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		GameObject[] go_array =GameObject.FindGameObjectsWithTag("Player");
			float dist = 1000;
			float newDist =0;
			GameObject ClosestPlayer = null;
			foreach(GameObject go in go_array){
				newDist =Vector3.Distance(transform.position,go.transform.position);
				
				if(newDist < dist){
					ClosestPlayer =go;
					dist = newDist;
				}
			}
			if(ClosestPlayer != null){
				transform.parent = ClosestPlayer.transform.Find("christian/ribs");
				transform.localPosition = Vector3.zero;
			}
	}
}
