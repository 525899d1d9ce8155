using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the boss level start: plays the boss intro on a dummy player, then swaps in the real
/// player, controls, boss HUD and a free look camera.
/// </summary>
public class Level4BossManager : BaseLevelManager
{
    public GameObject player;
    public GameObject boss;
    public GameObject bossANIM;

    public bool skipIntro = false;

	public override void Start () {
        // Layer numbers are fixed indices; renumbering layers in the project silently changes
        // which pairs ignore each other.
        Physics.IgnoreLayerCollision(9, 9);//enemies with enemies

        Physics.IgnoreLayerCollision(13, 12);//enemy bullets with enemies
        Physics.IgnoreLayerCollision(13, 13);//enemy bullets with bullets

        // The ignore rules are set before base.Start so they already hold when the level begins.
        base.Start();

        StartCoroutine(ActuallyStart());
	}
	
	public override IEnumerator ActuallyStart(){
        player = GameObject.Find("PlayerDummy");
        boss = GameObject.FindGameObjectWithTag("Boss");
        // Throws if no object is tagged Boss or it has no "bossfire" child, before either the
        // intro or the skip path runs.
        bossANIM = boss.transform.FindChild("bossfire").gameObject;

        if (skipIntro)
        {
            StartCoroutine(SwitchToGameMode());
        }
        else
        {
            // Fraction of the intro animation to wait before the title appears; with a 4 second
            // clip the title shows at 2 seconds and the fight starts 2 seconds later.
            float pctToShowTitleAt = .5f;

            Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(.5f, .5f, 1f), Quaternion.identity);
            yield return new WaitForSeconds(1.5f);

            //start the boss intro anim
            bossANIM.animation.PlayQueued("fire_intro", QueueMode.PlayNow, PlayMode.StopAll);
            float bossAnimLength = bossANIM.animation["fire_intro"].length;
            
            //wait till the anim is in the right place to show the title
            yield return new WaitForSeconds(bossAnimLength * pctToShowTitleAt);
            Instantiate(Resources.Load("Boss/BossTitle4"), new Vector3(.5f, .5f, -1f), Quaternion.identity);
            
            //wait for the animation to finish before starting the fight
            yield return new WaitForSeconds(bossAnimLength * (1-pctToShowTitleAt));
            // Waits one more frame after the animation time so the swap happens after the clip has
            // ended.
            yield return new WaitForSeconds(0);
            StartCoroutine(SwitchToGameMode());
        }
	}
	
	/// <summary>
	/// Must run only once, after the intro; a second run would destroy an already destroyed dummy
	/// and add a second camera and fight controller.
	/// </summary>
	public override IEnumerator SwitchToGameMode()
    {
        //instantiate a player object where dummy was, then delete the dummy
        Quaternion rotation = player.transform.rotation;
        Vector3 position = player.transform.position;
        // The dummy is destroyed before the real player is made, so only one object is found as
        // the player afterwards.
        Destroy(player);
        Instantiate(Resources.Load("PlayerPrefab"), position, rotation);
        Instantiate(Resources.Load("Controls"), new Vector3(0, 0, 0), Quaternion.identity); //add the controls
		Instantiate(Resources.Load("Boss/BossHUD4"), GameManager.bossHUDPos, Quaternion.identity); //add the boss hud
		
		//Switch the camera to be a free look one which can follow the player
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Destroy(mainCamera.GetComponent(typeof(LookAtObject)));
		mainCamera.AddComponent(typeof(FreeLookCamera));
		Camera cam = mainCamera.GetComponent(typeof(Camera)) as Camera;
		cam.fieldOfView = 60;
        FreeLookCamera followPlayerComponent = mainCamera.GetComponent(typeof(FreeLookCamera)) as FreeLookCamera;
        // Slow follow speed for the first 2 seconds so the camera eases from the intro view onto
        // the player instead of snapping.
        followPlayerComponent.followSpeed = 0.025f;
        yield return new WaitForSeconds(2);
        followPlayerComponent.followSpeed = followPlayerComponent.defaultFollowSpeed;

        //start the fight
        Destroy(boss.GetComponent(typeof(BossIntroController)));
		boss.AddComponent(typeof(Boss4FightController));
	}
	
	public override void RespawnPlayer(){
		// The boss level restarts from scratch on respawn, intro included unless skipIntro is set
		// in the scene.
		Application.LoadLevel("Boss4");
	}
}
