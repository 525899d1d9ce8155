/*
 * An all-around blast with radius 50. Detonate notifies each Enemy-tagged collider in range and
 * pushes each rigidbody with a fixed force of 500. It ignores the angle and force fields.
 */
using UnityEngine;

[System.Serializable]
public class explosionBlast : AngledExplosionBlast {
	
	public explosionBlast() {
		radius = 50;
		force = 1;
	}
	
	/// <summary>
	/// Declared virtual rather than override, so it hides the base Detonate; a call through an
	/// AngledExplosionBlast reference runs the cone version.
	/// </summary>
	public virtual void Detonate() {
		Collider[] colliders = Physics.OverlapSphere(gameObject.transform.position, radius);
		for ( int i = 0, l1 = colliders.Length; i < l1; i += 1 )
		{
			if ( !colliders[i] )
			{
				continue;
			}
			if ( colliders[i].tag == "Enemy" )
			{
				colliders[i].SendMessage("Explosion", this);
			}
			if ( colliders[i].rigidbody )
			{
				colliders[i].rigidbody.AddExplosionForce(500, gameObject.transform.position, radius, 3.0f);
			}
		}
	}

	public virtual void Main() {
	}
	
}
