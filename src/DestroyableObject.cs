/*
 * Explode and Die both broadcast Detonate to this object and its children, which marks it
 * exploded, plays any explode animation, disables its collider and, if removeAfterExplosion is
 * set, destroys it 1.25 seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DestroyableObject : MonoBehaviour {

	private bool Exploded;
	public bool removeAfterExplosion = true;
	
	private bool canTakeDamage = false;

	public void Start () {
		if(gameObject.GetComponent(typeof(EnemyStats)))
			canTakeDamage = true;
	}
	
	public void Explode()
	{
		// Objects carrying EnemyStats ignore Explode and blow up only through Die.
		if(!canTakeDamage && !Exploded)
		{
			BroadcastMessage("Detonate");
		}
	}
	
	public void Die()
	{
		if(!Exploded)
		{
			BroadcastMessage("Detonate");
		}
	}
	
	public IEnumerator Detonate()
	{
		Exploded=true;
		if(animation)
			animation.Play("explode");
		
		if(gameObject.collider)
			gameObject.collider.enabled = false;
		
		if(removeAfterExplosion)
		{ 
			yield return new WaitForSeconds(1.25f);
			Destroy(gameObject);
		}
	}
}
