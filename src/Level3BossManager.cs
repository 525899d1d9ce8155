/*
 * Runs the level 3 boss scene: an intro with loading screen, boss animation and title card, then a
 * switch to play that swaps the dummy player for the real player prefab, adds controls, HUD and a
 * free-look camera, and finally moves the boss from its intro controller to its fight controller.
 * skipIntro jumps straight to that switch.
 */
using System.Collections;
using UnityEngine;

public class Level3BossManager : BaseLevelManager{

public GameObject player;
public GameObject boss;
public GameObject bossANIM;
public bool skipIntro = false;

public override void Start (){	
	Physics.IgnoreLayerCollision(9, 9);
	Physics.IgnoreLayerCollision(13, 12);
	Physics.IgnoreLayerCollision(13, 13);
	base.Start();
	StartCoroutine (ActuallyStart ());
}

public override IEnumerator ActuallyStart(){

	player = GameObject.Find("PlayerDummy");
	boss = GameObject.FindGameObjectWithTag ("Boss");
	
	bossANIM = boss.transform.FindChild ("bosswave").gameObject;
	
	if (skipIntro == true){
		StartCoroutine(SwitchToGameMode());
		yield break;
	}
	
	float pctToShowTitleAt = 0.5f;
	// start loading screen
	Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f,0.5f,1), Quaternion.identity);
	
	yield return new WaitForSeconds(1.5f);
	
	// play boss intro	
	bossANIM.animation.PlayQueued("wave_intro", QueueMode.PlayNow, PlayMode.StopAll);
	var bossAnimLength = bossANIM.animation["wave_intro"].length;
	
	// The title appears halfway through the intro; for a 4 s clip it shows 2 s in, and play begins
	// about 2 s later.
	yield return new WaitForSeconds(bossAnimLength * pctToShowTitleAt);
	
	Instantiate(Resources.Load("Boss/BossTitle3"), new Vector3(0.5f,0.5f,-1), Quaternion.identity);
	
	yield return new WaitForSeconds(bossAnimLength * (1-pctToShowTitleAt));
	
	
	yield return new WaitForSeconds(0);
	
	StartCoroutine(SwitchToGameMode());
}


public override IEnumerator SwitchToGameMode(){
	// The pose is read before Destroy so the real player spawns exactly where the dummy stood.
	var pRotation = player.transform.rotation;
	var pPosition = player.transform.position; 	
	Destroy(player);
	
	Instantiate(Resources.Load("PlayerPrefab"), pPosition, pRotation);
	Instantiate(Resources.Load("Controls"), new Vector3(0,0,0), Quaternion.identity);
	Instantiate(Resources.Load("Boss/BossHUD3"), GameManager.bossHUDPos, Quaternion.identity);
	
	var mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	Destroy(mainCamera.GetComponent<LookAtObject>());
	mainCamera.AddComponent<FreeLookCamera>();
	var cam = mainCamera.GetComponent<Camera>();
	
	cam.fieldOfView = 60;
	var follow = mainCamera.GetComponent<FreeLookCamera>();
	
	// slow camera follow (for moving into position)
	follow.followSpeed = 0.025f;
	// Slow follow for 2 s lets the camera drift into position before normal speed returns and the
	// fight controller starts.
	yield return new WaitForSeconds(2.0f);
	follow.followSpeed = follow.defaultFollowSpeed;
	
	Destroy(boss.GetComponent<BossIntroController>());
	boss.AddComponent<Boss3FightController>();
}	

public override void RespawnPlayer () {
	Application.LoadLevel("Boss3");
}

}
