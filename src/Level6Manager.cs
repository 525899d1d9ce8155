/*
 * Runs level 6. Start calls the base setup and starts ActuallyStart, which resets the score, sets
 * collision rules, shows the loading screen, then after 3 seconds pauses and opens the power menu.
 * RespawnPlayer rebuilds the level objects in place and removes the area spawners behind the
 * player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level6Manager : BaseLevelManager
{
    // Use this for initialization
    public override void Start ()
    {
		base.Start();
	    StartCoroutine(ActuallyStart());
	}

    public override IEnumerator ActuallyStart()
    {
        ScoreManager.Reset(6);

        // These layer pairs stop colliding for this level.
        Physics.IgnoreLayerCollision(10, 11);
        Physics.IgnoreLayerCollision(9, 9);
        Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);

        yield return new WaitForSeconds(3f);

        // The game is paused while the power menu is open.
        this.Pause();
        Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
    }

	public override void RespawnPlayer ()
	{
		GameObject myLevel = GameObject.FindGameObjectWithTag("LevelObjects");
		Vector3 levelPos = myLevel.transform.position;
		Quaternion levelRot = myLevel.transform.rotation;

		// The old level objects are replaced by a fresh copy placed at the same position and
		// rotation, which resets everything in them.
		Destroy(myLevel);
		GameObject levelObj = (GameObject)Instantiate(Resources.Load("Level6/Level6Objects"), levelPos, levelRot);

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		GameObject[] spawnList = GameObject.FindGameObjectsWithTag("AreaSpawner");
        
		foreach(GameObject spawner in spawnList)
		{
			// Spawners behind the player (smaller z) are removed, so only areas ahead spawn again.
			if(spawner.transform.position.z < player.transform.position.z)
			{
				Destroy(spawner);
			}
		}
	}
    
    public override void Main () { //do not delete this function
    
	}

}
