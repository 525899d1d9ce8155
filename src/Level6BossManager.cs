/*
 * Runs the boss level's opening. Start sets layer collision ignores, calls the base Start and
 * launches ActuallyStart, which plays the loading transition and the boss's intro clip, showing
 * the title partway through, then calls SwitchToGameMode; with skipIntro set it goes there
 * directly. SwitchToGameMode replaces the dummy player with the player prefab, adds controls and
 * the HUD, and swaps the camera from LookAtObject to FreeLookCamera with a slow follow. After two
 * seconds it removes BossIntroController and adds Boss6FightController, which starts the fight.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level6BossManager : BaseLevelManager
{
    public GameObject player;
	public GameObject boss;
	public GameObject bossANIM;
	
	public bool skipIntro;
	
	
	 public void  Start (){
		
		
		//player and weapon ignore collisions
		Physics.IgnoreLayerCollision(9,9); 
			
		//plasma ball and lasers have a super custom layers so they don't collide with each other
		Physics.IgnoreLayerCollision(13,12);
        Physics.IgnoreLayerCollision(13,13);
		
		
		base.Start();
		StartCoroutine_Auto(ActuallyStart());	
	}
	
	
	 public IEnumerator ActuallyStart (){
		
		// The dummy is found by name and the boss by tag; the intro clip plays on the boss's
		// earthwoman child.
		player = GameObject.Find("PlayerDummy");
		boss = GameObject.FindGameObjectWithTag("Boss");
		bossANIM = boss.transform.FindChild("earthwoman").gameObject;		
		
		if(skipIntro){
			StartCoroutine_Auto(SwitchToGameMode());
			yield break;
		}
			
		
		////////
		
		
		
	
		/////
		
		float pctToShowTitleAt = 0.5f;
		
		
		//// set up intro animation			
		Object.Instantiate(Resources.Load("Transitions/LoadingScreenStart"),new Vector3(0.5f,0.5f,1),Quaternion.identity);		
		///
		
		yield return new WaitForSeconds(1.5f);
		
		bossANIM.animation.PlayQueued("earth_intro",QueueMode.PlayNow,PlayMode.StopAll);
		
		float bossAnimLength = bossANIM.animation["earth_intro"].length;
		// Example: a 4 second intro shows the title at 2 seconds and waits the remaining 2 before
		// gameplay.
		yield return new WaitForSeconds(bossAnimLength*pctToShowTitleAt);
		
		Object.Instantiate(Resources.Load("Boss/BossTitle6"),new Vector3(0.5f,0.5f,-1),Quaternion.identity);						
		yield return new WaitForSeconds((1-pctToShowTitleAt)*bossAnimLength);
		
		yield return new WaitForSeconds(0);		
		/////
		
		//Begin gameplay! switch cameras and add controller scripts..etc
		StartCoroutine_Auto(SwitchToGameMode());
				
	}
	
	 public IEnumerator SwitchToGameMode (){
		//create player
		Quaternion playerRot = player.transform.rotation;
		Vector3 playerPos = player.transform.position;
		// Its pose is saved first, so the real player prefab appears where the dummy stood.
		Destroy(player);
		
		Instantiate(Resources.Load("PlayerPrefab"),playerPos,playerRot);				
		Instantiate(Resources.Load("Controls"),new Vector3(0,0,0),Quaternion.identity);		
		
		//HUD
		Instantiate(Resources.Load("Boss/BossHUD6"),GameManager.bossHUDPos,Quaternion.identity);
				
		//camera and boss
				
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Destroy(mainCamera.GetComponent(typeof(LookAtObject)));
		mainCamera.AddComponent(typeof(FreeLookCamera));
		
		Camera cam = mainCamera.GetComponent(typeof(Camera))as Camera;
		cam.fieldOfView = 60;
		FreeLookCamera followPlayerComponent = mainCamera.GetComponent(typeof(FreeLookCamera))as FreeLookCamera;
		// A slow follow for the first 2 seconds, then the camera's default speed.
		followPlayerComponent.followSpeed = 0.025f;
				
		yield return new WaitForSeconds(2);
		
		followPlayerComponent.followSpeed = followPlayerComponent.defaultFollowSpeed;
		
		
		Destroy(boss.GetComponent(typeof(BossIntroController)));
		// The new component's Start finds the player spawned above and enters Attack.
		boss.AddComponent(typeof(Boss6FightController));		
	}
	
	 public override void  RespawnPlayer (){
		
		// Reloading the scene replays the intro unless skipIntro is set.
		Application.LoadLevel("Boss6");
	}
    void Main() {
    }
}
