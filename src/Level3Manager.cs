/*
 * Starts level 3 by resetting the score, setting collision rules and showing a loading screen,
 * then after 3 s pauses for the power menu; on respawn it rebuilds the level objects in place.
 */
using System.Collections;
using UnityEngine;

public class Level3Manager : BaseLevelManager{
	
public override void Start () {
	base.Start();
	StartCoroutine (ActuallyStart ());
}

public override IEnumerator ActuallyStart(){
	ScoreManager.Reset(3);

	Physics.IgnoreLayerCollision(10, 11);
	Physics.IgnoreLayerCollision(9, 9);
	
	Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f,0.5f,1), Quaternion.identity);
	yield return new WaitForSeconds(3);
	Pause();
	Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f,0.5f,1), Quaternion.identity);

}

public override void RespawnPlayer () {
	var oldLevelObjects = GameObject.FindGameObjectWithTag("LevelObjects");
	var pos = oldLevelObjects.transform.position;
	var rot = oldLevelObjects.transform.rotation;
	
	Destroy(oldLevelObjects);
	
	var newLevelObjects = (GameObject)Instantiate(Resources.Load("Level3/Level3Objects"), pos, rot);
	
	// destroy all spawners behind the current point
	var player = GameObject.FindGameObjectWithTag("Player");   
	var spawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
	foreach (GameObject spawner in spawners){
		// Spawners with a lower z than the player are removed; with the player at z 120, one at 80
		// goes and one at 150 stays.
		if	(spawner.transform.position.z < player.transform.position.z){
			Destroy(spawner);
		}
	}
 	 		
}	

}
