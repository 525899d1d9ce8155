/*
 * Applies an explosion only inside a cone in front of this object. Detonate takes the colliders
 * within radius and skips any whose direction from the center is more than angle degrees from
 * forward. It then notifies Enemy-tagged colliders, breaks or pushes rigidbodies, and sets off
 * landmines that have no rigidbody.
 */
using UnityEngine;

[System.Serializable]
public class AngledExplosionBlast : MonoBehaviour {
	public float radius;
	public float force;
	public float angle;
	
	public AngledExplosionBlast() {
		radius = 20;
		force = 4;
		angle = 90;
	}
	
	public virtual void Detonate() {
		Collider[] colliders = Physics.OverlapSphere(gameObject.transform.position, radius);
		for ( int i = 0, l1 = colliders.Length; i < l1; i += 1 )
		{
			if ( !colliders[i] )
			{
				continue;
			}
			
			Vector3 direction = colliders[i].transform.position - gameObject.transform.position;
			direction.Normalize();
			// Vector3.Angle returns 0 to 180, so the default 90 admits the front half of the
			// sphere and 180 admits every collider.
			float angleFromForward = Vector3.Angle(gameObject.transform.forward, direction);
			
			if ( angleFromForward > angle )
			{
				continue;
			}
			
			if ( colliders[i].tag == "Enemy" )
			{
				colliders[i].SendMessage("Explosion", this, SendMessageOptions.DontRequireReceiver);
			}
			if ( colliders[i].rigidbody )
			{
				DestroyableObject breakscript;
				breakscript = (DestroyableObject)colliders[i].gameObject.GetComponentInChildren(typeof(DestroyableObject));
				
				if ( breakscript != null )
				{
					colliders[i].gameObject.SendMessage("Explode");
				} else 
				{
					// Force is scaled by 5000, so the default 4 gives 20000; the center is raised
					// 2 units, and the upwards modifier of 3.0 lifts what it pushes.
					colliders[i].rigidbody.AddExplosionForce(force * 5000, gameObject.transform.position + new Vector3(0, 2, 0), radius, 3.0f);
				}
				
				
				
			} else 
			{
				LandmineController landmine;
				landmine = (LandmineController)colliders[i].gameObject.GetComponentInChildren(typeof(LandmineController));
				
				if ( landmine != null )
				{
					colliders[i].gameObject.SendMessage("Explode");
				}
			}
		}
	}

	public virtual void Main() {
	}
	
}
