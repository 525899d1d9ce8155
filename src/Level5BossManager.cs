/*
 * Sets up the stretch boss level. Start turns off collisions for three layer pairs and starts
 * ActuallyStart, which finds the dummy player and the boss, plays the boss intro with the title
 * shown halfway, then calls SwitchToGameMode. That method replaces the dummy with the playable
 * player prefab, adds controls and the boss HUD, and gives the camera a slow-following
 * FreeLookCamera. Only after that does the boss get its fight controller.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level5BossManager : BaseLevelManager 
 {
	public GameObject player;
	
	public GameObject boss;
	
	public GameObject bossANIM;
	
	public bool skipIntro = false;
	
    public override void Start()
    {
        Physics.IgnoreLayerCollision(9, 9);
        Physics.IgnoreLayerCollision(13, 12);
        Physics.IgnoreLayerCollision(13, 13);

        base.Start();
        StartCoroutine(ActuallyStart());
    }

    public virtual IEnumerator ActuallyStart()
    {
        player = GameObject.Find("PlayerDummy");
        boss = GameObject.FindGameObjectWithTag("Boss");
        bossANIM = boss.transform.FindChild("bossstretch").gameObject;

        // With skipIntro set, the intro and title are skipped and play begins at once.
        if (skipIntro)
        {
            StartCoroutine(SwitchToGameMode());
            yield break;
        }
        

        // plays which starts the intro...
        float pctToShowTitleAt = .5f;
        Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(.5f, .5f, 1), Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        // now run our intro...
        bossANIM.animation.PlayQueued("stretch_intro", QueueMode.PlayNow, PlayMode.StopAll);
        
        var bossAnimLength = bossANIM.animation["stretch_intro"].length;
        
        // The intro is split at pctToShowTitleAt; a 4 second intro shows the title at 2 seconds
        // and switches to play 2 seconds later.
        yield return new WaitForSeconds(bossAnimLength * (pctToShowTitleAt));
        
        Instantiate(Resources.Load("Boss/BossTitle5"), new Vector3(.5f, .5f, -1f), Quaternion.identity);
        
        yield return new WaitForSeconds(bossAnimLength * (1-pctToShowTitleAt));
        
        yield return new WaitForSeconds(0);
        StartCoroutine(SwitchToGameMode());
    }

    public override IEnumerator SwitchToGameMode()
    {
        var rot = player.transform.rotation;
        // Position and rotation are read before Destroy so the real player appears exactly where
        // the dummy stood.
        var pos = player.transform.position;
        Destroy(player);
        Instantiate(Resources.Load("PlayerPrefab"), pos, rot);
        Instantiate(Resources.Load("Controls"), new Vector3(0, 0, 0), Quaternion.identity);
        Instantiate(Resources.Load("Boss/BossHUD5"), GameManager.bossHUDPos, Quaternion.identity);

        var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        Destroy(mainCamera.GetComponent(typeof(LookAtObject)));
        mainCamera.AddComponent(typeof(FreeLookCamera));
        
        var cam = (Camera)mainCamera.GetComponent(typeof(Camera));
		cam.fieldOfView = 60;
		
        FreeLookCamera followPlayerComponent =
            (FreeLookCamera)
                mainCamera.GetComponent(typeof(FreeLookCamera));
                // The camera follows slowly for two seconds to ease out of the intro shot, then
                // returns to its default speed.
                followPlayerComponent.followSpeed = .025f;
			yield return new WaitForSeconds(2);
			followPlayerComponent.followSpeed = 
			followPlayerComponent.defaultFollowSpeed;
			
        // destroy old one for boss
        Destroy(boss.GetComponent(typeof(BossIntroController)));
        // Adding the fight controller runs its Start, which finds the newly spawned player and
        // puts the boss in Attack.
        boss.AddComponent(typeof(Boss5FightController));
    }

    public override void RespawnPlayer()
    {
       // Respawning reloads the whole boss scene.
       Application.LoadLevel("Boss5");
    }

    public virtual void Main()
    {
    }
}
