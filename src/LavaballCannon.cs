/*
 * Fires a lava ball every fireInterval seconds while the cannon is on screen, spawning it with a
 * sound and pushing it forward with an impulse.
 */
using UnityEngine;

public class LavaballCannon : MonoBehaviour {
	private float fireCount;
	public float fireInterval = 1f;
	
	public float shootForce = 10;

	// Use this for initialization
	public virtual void  Start () {
		// The integer range gives a first delay of 0 to 3 seconds, so cannons do not fire in step.
		fireCount = Random.Range(0,4);
	}
	
	// Update is called once per frame
	public virtual void  Update () {
		fireCount -= Time.deltaTime;
		if(fireCount < 0){
			Fire();
			fireCount = fireInterval;
		}
	}

	public virtual void Fire () {
 		GameObject newShell = Instantiate(Resources.Load("Level4/LavaBall"), transform.position, transform.rotation) as GameObject;
		Instantiate(Resources.Load("Sounds/LavaBall"), transform.position, Quaternion.identity);
		newShell.rigidbody.AddForce(transform.forward * shootForce,ForceMode.Impulse);
	}
	public virtual void OnBecameVisible () {
		enabled = true;
	}
	
	public virtual void OnBecameInvisible () {
		enabled = false;
	}
}
