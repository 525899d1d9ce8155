/*
 * Spawns an enemy of the chosen type every spawnTimerInterval seconds until destroyed: Update
 * counts down, skips when the player is too close or too many Enemy-tagged objects are within
 * enemyCareRadius, and otherwise starts Spawn, which plays the charging and spawning animations
 * before instantiating the prefab below beam_top. Detonate adds the score and stops further
 * spawning.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InGameSpawner : MonoBehaviour {
	
	public spawnType type;
	
	private GameObject player;
	private Transform spawnerTransform;
	
	private float timeTillNextSpawn = 0;
	public float spawnTimerInterval = 5.0f;

	public float minSpawnDistance = 40;
	
	public float enemyCareRadius = 50;
	public int maxEnemiesAllowedAround = 6;

	private bool dead = false;

	public void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		
		spawnerTransform = gameObject.transform.Find("beam_top");
		
		// Layers let explode (layer 1) override charging and spawning (layer 0), which in turn
		// override idle.
		animation["spawner_idle"].layer = -1;
		animation["spawner_charging"].layer = 0;
		animation["spawner_spawning"].layer = 0;
		animation["explode"].layer = 1;
		
		animation.Play("spawner_idle");
		
		SphereCollider collider = gameObject.collider as SphereCollider;

		collider.radius = 3.613582f;
		Vector3 center = collider.center;
		center.y = 0;
		collider.center = center;
		
		// Keeps the counting radius at least as large as the minimum spawn distance; the defaults
		// 50 and 40 stay unchanged.
		if(enemyCareRadius < minSpawnDistance)
			enemyCareRadius = minSpawnDistance;
	}
	
	public void Update () {
		if(dead)
			return;
		
		timeTillNextSpawn-=Time.deltaTime;
		
		if(timeTillNextSpawn<0)
		{
			float playerDistance = Vector3.Distance(player.transform.position, gameObject.transform.position);
			
			float minDist;
			if( PlayerStats.Invisible == false)
			{
				minDist = minSpawnDistance;
			}
			else
			{
				// While the player is invisible the spawner may fire with the player as close as 5
				// units.
				minDist = 5;
			}
			
			// Returning here leaves the timer negative, so the check repeats every frame until the
			// player moves away instead of waiting another interval.
			if(playerDistance < minDist)
			{
				// Too venerable!
				return;
			}
				
			if( checkNumEnemysAround() == true )
			{
				StartCoroutine(Spawn());
			}
			
			// The timer resets even when the area is full, so a crowded spawner retries only after
			// a full interval.
			timeTillNextSpawn = spawnTimerInterval;
		}
	}
	
	public bool checkNumEnemysAround()
	{
		int enemiesInRange = 0;
	
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Vector3 myPos = gameObject.transform.position;
	
		foreach(GameObject enemy in enemies)
		{
			float enemyDistance = Vector3.Distance(enemy.transform.position, myPos);
		
			if( enemyDistance < enemyCareRadius)
				enemiesInRange++;
		}
	
		// With the default limit, six or more enemies in range block spawning.
		if( enemiesInRange >= maxEnemiesAllowedAround)
			return false;  // Too many
	
		return true;
	}
	
	public void Detonate()
	{
		ScoreManager.AddScore (ScoreType.spawner);
		dead = true;
	}
	
	public IEnumerator Spawn()
	{
		animation.CrossFadeQueued("spawner_charging",0.1f,QueueMode.PlayNow);
		yield return new WaitForSeconds( animation["spawner_charging"].length);
		animation.CrossFadeQueued("spawner_spawning",0.1f,QueueMode.PlayNow);
		yield return new WaitForSeconds(0.25f); // little delay before actual spawn
		
		GameObject spawned = null;
		
		string objPath = null;
		
		switch(type)
		{
			case spawnType.grunt:
				objPath = "Grunt";
			break;
			
			case spawnType.elite:
				objPath = "ElitePrefab";
			break;
			
			case spawnType.cityGrunt:
				objPath = "Level2/CityGrunt";
			break;
			
			case spawnType.cityElite:
				objPath = "Level2/CityElite";
			break;
			
			case spawnType.labGrunt:
				objPath = "Level5/LabGrunt";
			break;
			
			case spawnType.labElite:
				objPath = "Level5/LabElite";
			break;
		}
		
		// The enemy appears two units below beam_top, facing the spawner's direction.
		spawned = Instantiate ( Resources.Load(objPath), spawnerTransform.position + new Vector3(0,-2,0), gameObject.transform.rotation ) as GameObject;
		spawned.transform.parent = gameObject.transform.parent; // Same group as me.
		
		// Keeps the new enemy from colliding with the spawner it emerges from.
		Physics.IgnoreCollision(spawned.collider, collider);
	}
}
