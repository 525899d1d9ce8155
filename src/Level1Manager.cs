/*
 * Sets up level one: resets the score, shows a loading transition and, after three seconds, turns
 * off tutorial mode for players whose saved progress is past 1. On respawn it replaces the level's
 * object set with a fresh prefab copy and removes the area spawners the player has already passed.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Level1Manager : BaseLevelManager
{
	public override void Start()
	{
		base.Start();
		// The level-specific setup runs as a coroutine after the base start, so the three-second
		// wait does not block Start.
		StartCoroutine(ActuallyStart());
	}

	public override IEnumerator ActuallyStart()
	{
		ScoreManager.Reset(1);
		UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
		yield return new WaitForSeconds(3f);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (PlayerData.progress > 1)
		{
			PlayerStats playerStats = (PlayerStats)player.GetComponent(typeof(PlayerStats));
			playerStats.tutorialMode = false;
		}
	}

	public override void RespawnPlayer()
	{
		GameObject oldObjects = GameObject.FindGameObjectWithTag("LevelObjects");
		// The fresh copy is placed with the same position and rotation as the old one.
		Vector3 pos = oldObjects.transform.position;
		Quaternion rot = oldObjects.transform.rotation;
		UnityEngine.Object.Destroy(oldObjects);
		GameObject newObjects = (GameObject)UnityEngine.Object.Instantiate(
			Resources.Load("Level1/LevelOneObjects"),
			pos,
			rot);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject[] obs = GameObject.FindGameObjectsWithTag("AreaSpawner");
		int i = 0;
		GameObject[] spawners = obs;
		for (int count = spawners.Length; i < count; i++)
		{
			GameObject ob = spawners[i];
			// Spawners with a smaller z than the player count as already passed and are destroyed,
			// so they cannot spawn again.
			if (ob.transform.position.z < player.transform.position.z)
			{
				UnityEngine.Object.Destroy(ob);
			}
		}
	}

	public override void Main()
	{
	}
}
