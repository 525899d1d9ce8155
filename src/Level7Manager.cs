/*
 * Starts level 7 by resetting its score, setting layer collision rules and showing the loading
 * screen. After 3 seconds it pauses and opens the power menu. RespawnPlayer rebuilds the level
 * objects from the Level7Objects resource at the old objects' position and rotation, then removes
 * area spawners that lie behind the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Level7Manager : BaseLevelManager
{
	public override void Start()
	{
		base.Start();
		StartCoroutine_Auto(ActuallyStart());
	}

	public virtual IEnumerator ActuallyStart()
	{
		ScoreManager.Reset(7);
		Physics.IgnoreLayerCollision(10, 11);
		Physics.IgnoreLayerCollision(9, 9);
		UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
		yield return new WaitForSeconds(3f);
		Pause();
		UnityEngine.Object.Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
	}

	public override void RespawnPlayer()
	{
		GameObject oldObjects = GameObject.FindGameObjectWithTag("LevelObjects");
		Vector3 savedPos = oldObjects.transform.position;
		Quaternion savedRot = oldObjects.transform.rotation;
		UnityEngine.Object.Destroy(oldObjects);
		GameObject newObjects = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Level7/Level7Objects"), savedPos, savedRot);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
		int i = 0;
		while (i < spawners.Length)
		{
			// A spawner with a smaller z than the player is destroyed. One at the same z or
			// further ahead is kept.
			if (!(spawners[i].transform.position.z >= player.transform.position.z))
			{
				UnityEngine.Object.Destroy(spawners[i]);
			}
			checked
			{
				i++;
			}
		}
	}

	public override void Main()
	{
	}
}
