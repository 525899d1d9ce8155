/*
 * Starts the level by resetting scores, turning off two layer-collision pairs and showing a
 * loading transition, then after three seconds pauses and opens the power menu. RespawnPlayer
 * rebuilds the level objects in place instead of reloading the scene.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Level2Manager
	: BaseLevelManager
{
	public override void Start() {
        base.Start();
        StartCoroutine(ActuallyStart());
    }
    public override IEnumerator ActuallyStart() {
        ScoreManager.Reset(2);
        Physics.IgnoreLayerCollision(10, 11);
        Physics.IgnoreLayerCollision(9, 9);
        Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
        yield return new WaitForSeconds(3);
        Pause();
        Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
    }
    public override void RespawnPlayer() {
        GameObject env = GameObject.FindGameObjectWithTag("LevelObjects");
        Vector3 curEnvPos = env.transform.position;
        Quaternion curEnvRot = env.transform.rotation;
        Destroy(env);
        // The new level objects take the old root's current position and rotation, so a moved
        // environment keeps its placement.
        GameObject level2Objs = (GameObject)Instantiate(Resources.Load("Level2/Level2Objects"), curEnvPos, curEnvRot);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject[] areaSpawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
        int i = 0;
        int count = areaSpawners.Length;
        for ( ; i < count; i++) {
            // Spawners behind the player (lower z) are removed, so only areas still ahead can
            // spawn again. A spawner at exactly the player's z is kept.
            if (!(areaSpawners[i].transform.position.z >= player.transform.position.z)) Destroy(areaSpawners[i]);
        }
    }
    public override void Main() {}
}
