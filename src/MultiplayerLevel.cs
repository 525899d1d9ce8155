/*
 * Holds per-level enemy tuning with defaults: speed 14, health 100, 15 enemies, 4 on screen, spawn
 * rate 4, level 1, two active spawners.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerLevel : MonoBehaviour
{
	public float enemySpeed;

	public float enemyHealth;

	public int totalEnemies;

	public int desiredEnemiesOnScreen;

	public float spawnRate;

	public int levelNumber;

	public int activeSpawners;

	public MultiplayerLevel()
	{
		enemySpeed = 14f;
		enemyHealth = 100f;
		totalEnemies = 15;
		desiredEnemiesOnScreen = 4;
		spawnRate = 4f;
		levelNumber = 1;
		activeSpawners = 2;
	}
}
