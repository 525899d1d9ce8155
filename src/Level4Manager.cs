/*
 * Sets up level 4 and rebuilds it on respawn. At start it resets the score, sets layer collision
 * rules, shows a loading screen, and after three seconds pauses and opens the power menu.
 */
using UnityEngine;
using System.Collections;

public class Level4Manager : BaseLevelManager
{
    public override void Start()
    {
		base.Start();
		StartCoroutine(ActuallyStart());
	}
	
	public override IEnumerator ActuallyStart(){
        ScoreManager.Reset(4);

        Physics.IgnoreLayerCollision(10, 11);//player with enemyBullets
        Physics.IgnoreLayerCollision(9, 9);//enemies with enemies

		Instantiate(Resources.Load("Transitions/LoadingScreenStart"),new Vector3(.5f,.5f,1f),Quaternion.identity);
		yield return new WaitForSeconds(3);
		Pause ();
		Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"),new Vector3(.5f,.5f,1f),Quaternion.identity);
	}
	
	public override void RespawnPlayer(){
		GameObject L_Objects = GameObject.FindGameObjectWithTag("LevelObjects"); 
		Vector3 originalPos = L_Objects.transform.position;
		Quaternion originalRot = L_Objects.transform.rotation;
		Destroy(L_Objects);
		
		// The fresh level objects take the old copy's position and rotation.
		GameObject newLevelObjects = Instantiate(Resources.Load("Level4/Level4Objects"),originalPos,originalRot) as GameObject; 
		
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject[] areaSpawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
		foreach(GameObject spawner in areaSpawners){
			// Spawners with a z below the player's are destroyed, so only those ahead of the
			// player remain.
			if(spawner.transform.position.z < player.transform.position.z){
				Destroy(spawner);
			}
		}
	}
}
