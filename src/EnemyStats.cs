/*
 * Tracks an enemy's health: GotHit subtracts damage and, once health drops below zero, broadcasts
 * Die to the object and its children, while Freeze does the same check but replaces the enemy with
 * freezePrefab, through Network calls in multiplayer. Both start a flash coroutine on the
 * FlashRedWhenHit found in Reset.
 */
using UnityEngine;

[System.Serializable]
public class EnemyStats : MonoBehaviour {
	
	public float stunnedCount = 0;
	public bool stunned = false;
	
	public float deadCount = 0;
	public bool dead = false;
	
	public float health = 0;
	public float maxHealth=100;
	
	public FlashRedWhenHit flashComponent;
	
	public bool freezable = false;
	public GameObject freezePrefab;
	
	public void Start()
	{
		Reset();	
	}
	
	public void Reset()
	{
		health = maxHealth;
		dead = false;
		stunnedCount = 0;
		stunned = false;
		deadCount = 0;
		
		if(flashComponent == null)
			flashComponent = gameObject.GetComponentInChildren (typeof(FlashRedWhenHit)) as FlashRedWhenHit;
	}
	
	public void Freeze(float damage)
	{
		if(enabled)
		{
			health -= damage;
			
			// The test is strictly below zero: with maxHealth 100, exactly 100 total damage leaves
			// health at 0 and the enemy alive.
			if(health < 0 && !dead)
			{
				dead = true;
				if(GameManager.multiplayer)
				{
					Network.Instantiate(freezePrefab,gameObject.transform.position, gameObject.transform.rotation,0);
					Network.RemoveRPCs(gameObject.networkView.viewID);
					Network.Destroy(gameObject);
				}
				else
				{
					Instantiate( freezePrefab , gameObject.transform.position, gameObject.transform.rotation );
					Destroy(gameObject);
				}
			}	
		}
		
		// The flash runs even when this component is disabled and took no damage.
		if( flashComponent != null )
			flashComponent.StartCoroutine( flashComponent.BlueHit() );
	}
	
	public void GotHit( float damage )
	{
		if(enabled)
		{
			health -= damage;
			
			if(health < 0 && !dead)
			{
				BroadcastMessage("Die");
			}	
		}
		
		if( flashComponent != null )
			flashComponent.StartCoroutine( flashComponent.Hit() );
	}
	
	public void Stun(float stunTime)
	{
		stunnedCount = stunTime;
	}
}
