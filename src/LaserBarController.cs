using UnityEngine;

/// <summary>
/// Switches a laser barrier on and off, sizing its box collider to span the two posts.
/// </summary>
public class LaserBarController : MonoBehaviour {
	public Transform colliderTransform;
	public GameObject mainLaser;
	public BoxCollider boxCol;
	public Transform post1;
	public Transform post2;
	
	public float offTime = 2;
	public float onTime = 6;
	private float counter;
	public bool on = true;

	// Use this for initialization
	public virtual void Start () {
		//find the mesh, the collider and the posts
		mainLaser = gameObject.transform.FindChild("laserbars").gameObject;
		colliderTransform = gameObject.transform.FindChild("colliderTransform");
		boxCol = colliderTransform.gameObject.collider as BoxCollider;
		post1 = gameObject.transform.FindChild("laserbars1");
		post2 = gameObject.transform.FindChild("laserbars2");
		//position the box correctly
		Vector3 dir = (post1.localPosition - post2.localPosition).normalized;
		float distBetween = Vector3.Distance(post1.localPosition,post2.localPosition);
		// Puts the box halfway between the posts, assuming post2 sits at the local origin.
		colliderTransform.localPosition = dir * (distBetween/2);
		//resize the box to fit the laser
		boxCol.size = new Vector3(distBetween,boxCol.size.y,boxCol.size.z);
		colliderTransform.LookAt(post2);
		// LookAt points the box's z at post2, but its length lies along x, so it is turned a
		// further 90 degrees.
		float localYRotation = colliderTransform.transform.rotation.eulerAngles.y + 90;
		Quaternion q = colliderTransform.transform.rotation;
		Vector3 euler = q.eulerAngles;
		euler.y = localYRotation;
		q.eulerAngles = euler;
		colliderTransform.transform.rotation = q;
		
		
		// A random on time of 0 to 19 whole seconds keeps barriers out of step; it is used for
		// every later on phase.
		onTime = Random.Range(0,20);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// counter starts at 0, so the first update switches the barrier off.
		counter -= Time.deltaTime;
		if(on){//turn it on or off depending on the counter
			if(counter < 0){
				on = false;
				mainLaser.renderer.enabled = false;
				boxCol.enabled = false;
		
				counter = offTime;
			}
		}else{
			if(counter < 0){
				on = true;
				mainLaser.renderer.enabled = true;
				boxCol.enabled = true;
				counter = onTime;
			}
		}
	}
}
