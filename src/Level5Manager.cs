/*
 * Starts level 5 and rebuilds it on respawn. ActuallyStart resets the score for level 5, turns off
 * collisions for two layer pairs, shows the loading transition, and after three seconds pauses and
 * opens the power menu. RespawnPlayer replaces the level objects with a fresh copy of the prefab
 * at the same place and removes area spawners behind the player.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level5Manager : BaseLevelManager 
 {
    public override void Start()
    {
        base.Start();
        StartCoroutine(ActuallyStart());
    }

    public virtual IEnumerator ActuallyStart()
    {
        ScoreManager.Reset(5);
        Physics.IgnoreLayerCollision(10, 11);
        Physics.IgnoreLayerCollision(9, 9);
        Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(.5f, .5f, 1), Quaternion.identity);
        yield return new WaitForSeconds(3);

        Pause();
        Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(.5f, .5f, 1), Quaternion.identity);
    }

    public override void RespawnPlayer()
    {
 		var oldParent = GameObject.FindGameObjectWithTag("LevelObjects");
		var posi = oldParent.transform.position;
		var rot = oldParent.transform.rotation;
		// Destroy takes effect at the end of the frame, so the search below finds both the old and
		// the rebuilt spawners.
		Destroy(oldParent);
		var newParent = (GameObject)Instantiate(Resources.Load("Level5/Level5Objects"), posi, rot);
		
		var player = GameObject.FindGameObjectWithTag("Player");

		GameObject[] areaSpawners = GameObject.FindGameObjectsWithTag("AreaSpawner");

        for (var i = 0; i < areaSpawners.Length; i++)
        {
            GameObject spawner = areaSpawners[i]; 
            // Every spawner whose z is less than the player's is removed, so areas behind the
            // player do not respawn.
            if (spawner.transform.position.z < player.transform.position.z)
			    Destroy(spawner);
        }

    }

    public virtual void Main()
    {
    }
}
