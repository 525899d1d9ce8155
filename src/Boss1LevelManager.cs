using UnityEngine;
using System.Collections;

public class Boss1LevelManager : BaseLevelManager {
	public GameObject player;
	public GameObject boss;
	public bool skipIntro;
	public GameObject windWall;
	
	public override void Start () {
		base.Start();
		StartCoroutine(ActuallyStart());
	}
	
	public virtual IEnumerator ActuallyStart () {
		player = GameObject.Find("PlayerDummy");
		boss = GameObject.FindGameObjectWithTag("Boss");
		windWall = GameObject.Find("WindWall");
		// With skipIntro set, the wall still rises and play begins at once, with no transition,
		// intro animation or title.
		if(skipIntro){
			windWall.SendMessage("MoveUp");
			StartCoroutine(SwitchToGameMode());
			yield break;
		}
		// Fraction of the intro animation that plays before the title appears; a 4 s clip gives 2
		// s before the title and 2 s after it.
		var pctToShowTitleAt = 0.5f;
		
		Instantiate(Resources.Load("Transitions/LoadingScreenStart"),new Vector3(0.5f,0.5f,1), Quaternion.identity);
		
		yield return new WaitForSeconds(1.5f);
		
		windWall.SendMessage("MoveUp");
		boss.animation.PlayQueued("tornadoman_intro",QueueMode.PlayNow,PlayMode.StopAll);
		var bossAnimLength = boss.animation["tornadoman_intro"].length;
		
		yield return new WaitForSeconds(bossAnimLength*pctToShowTitleAt);
		
		Instantiate(Resources.Load("Boss/BossTitle"), new Vector3(0.5f,0.5f,-1), Quaternion.identity);
		
		yield return new WaitForSeconds(bossAnimLength*(1-pctToShowTitleAt));
		
		StartCoroutine(SwitchToGameMode());
	}
	
	public virtual IEnumerator SwitchToGameMode () {
		var rotation = player.transform.rotation;
		var position = player.transform.position;
		
		Destroy(player);
		Instantiate(Resources.Load("PlayerPrefab"), position, rotation);
		Instantiate(Resources.Load("Controls"), new Vector3(0,0,0), Quaternion.identity);
		Instantiate(Resources.Load("BossHUD"), GameManager.bossHUDPos, Quaternion.identity);
		
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Destroy(mainCamera.GetComponent(typeof(LookAtObject)));
		mainCamera.AddComponent(typeof(FreeLookCamera));
		Camera cam = mainCamera.GetComponent(typeof(Camera)) as Camera;
		cam.fieldOfView = 60;
		FreeLookCamera followPlayerComponent = mainCamera.GetComponent(typeof(FreeLookCamera)) as FreeLookCamera;
		// A slow follow for two seconds lets the camera ease onto the new player before it returns
		// to its default speed.
		followPlayerComponent.followSpeed = 0.025f;
		
		yield return new WaitForSeconds(2);
		
		followPlayerComponent.followSpeed = followPlayerComponent.defaultFollowSpeed;
		
		// The boss gets its fight behaviour only after the camera has settled.
		Destroy(boss.GetComponent(typeof(BossIntroController)));
		
		boss.AddComponent(typeof(BossFightController));
	}
	
	public override void RespawnPlayer(){
		Application.LoadLevel("Boss1Entrance");
	}
}
