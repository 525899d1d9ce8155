using UnityEngine;



/// <summary>
/// Destroys a lava ball after timer seconds or once its rigidbody sleeps, so balls at rest never
/// pile up.
/// </summary>
public class LavaballController : MonoBehaviour {
	public Rigidbody rigidB;
	
	public float timer=5;

	// Use this for initialization
	public virtual void Start(){
		rigidB=gameObject.rigidbody;
	}
	
	// Update is called once per frame
	public virtual void Update(){
		timer-=Time.deltaTime;
		if(timer<0) Destroy(gameObject);
		if(rigidB.IsSleeping()) Destroy(gameObject);
	}
}
