using UnityEngine;

public class AttachToClosestPlayer : MonoBehaviour {

	// For the attached object, snap to the closest player's ribs.
	public Vector3 offset;

	public void Start () {
	GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
	// Players 1000 units or more away are never chosen.
	float distMin = 1000.0f;
	float distCur = 0.0f;
	GameObject closestPlayer = null;

	  // find the closest player
	  foreach(GameObject p in players)
	  {
	    distCur = Vector3.Distance(transform.position, p.transform.position);
	    if(distCur < distMin)
	    {
	      closestPlayer = p;
	      distMin = distCur;
	    }
	  }

	  // attach object to the player's ribs
	  if(closestPlayer)
	  {
	    // If the "christian/ribs" child is missing, Find gives null and the object ends up
	    // unparented at offset in world space.
	    transform.parent         = closestPlayer.transform.Find("christian/ribs");
	    transform.localPosition  = offset;
	  }
	}
}
