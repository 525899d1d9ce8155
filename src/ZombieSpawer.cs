/*
 * Creates a zombie on the network at this spawner's position in group 1. It then copies speed and
 * health from the level manager onto the new clone's controller and stats.
 */
using UnityEngine;

[System.Serializable]
public class ZombieSpawer : MonoBehaviour {
public GameObject Zombie;
public MultiplayerLevelManager MultiplayerManager;

public void Spawn () {
	GameObject clone = Network.Instantiate(Zombie, gameObject.transform.position, Quaternion.identity, 1) as GameObject;
	

	ZombieLocalController localCont = (ZombieLocalController)clone.GetComponent(typeof(ZombieLocalController));	
	localCont.speed = MultiplayerManager.enemySpeed;
	
	EnemyStats stats = (EnemyStats)clone.GetComponent(typeof(EnemyStats));	
	// Both values are set, so the zombie starts at full health.
	stats.maxHealth = MultiplayerManager.enemyHealth;
	stats.health = MultiplayerManager.enemyHealth;
}
}
