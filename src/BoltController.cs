/*
 * Moves a bolt's end point onto whatever a downward raycast hits for a quarter second after Fire,
 * spawning dust and a sound at the first hit, then parks the end point high above.
 */
using UnityEngine;

[System.Serializable]
public class BoltController : MonoBehaviour 
{
	public Transform endTransform;
	private bool isActive;
	private float timer;
	public bool dustFired;
	
	public void Fire ()
	{
		// Fire re-arms the bolt: the timer gives 0.25 seconds of raycasting, and clearing
		// dustFired lets the next hit spawn effects again.
		isActive = true;
		dustFired = false;
		timer = 0.25f;
	}
	
	public void Update ()
	{
		if (isActive)
		{
			timer -= Time.deltaTime;
			
			if (timer > 0f)
			{
				RaycastHit hit = new RaycastHit();
				float rayLength = 100000.0f;
				int mask = 9;
				
				if (Physics.Raycast(transform.position, -transform.up, out hit, rayLength, mask))
				{
					endTransform.position = hit.point;
					if (!dustFired)
					{
						dustFired = true;
						Instantiate (Resources.Load("DustAutoDestruct"), endTransform.position, endTransform.rotation);
						GameObject boltSound = (GameObject)Instantiate (Resources.Load("Sounds/LightningBoltSound"), Vector3.zero, gameObject.transform.rotation);
						boltSound.transform.parent = endTransform;
						boltSound.transform.localPosition = Vector3.zero;
					}
				}
			}
			else
			{
				int hiddenHeight = 1000;
				Vector3 endPosition = endTransform.position;
				endPosition.y = hiddenHeight;
				endTransform.position = endPosition;
			}
		}
	}
}
