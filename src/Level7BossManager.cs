/*
 * Runs the level-7 boss intro and then hands over to the fight. Start sets layer collision rules
 * and launches ActuallyStart. That coroutine finds PlayerDummy and the boss, plays the boss intro
 * animation with a title shown partway through, and then runs SwitchToGameMode; skipIntro jumps
 * straight to that step. SwitchToGameMode puts the player prefab where the dummy stood, adds
 * controls and the boss HUD, replaces the camera's LookAtObject with a FreeLookCamera, and finally
 * swaps BossIntroController for Boss7FightController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Level7BossManager : BaseLevelManager
{
	public GameObject player;

	public GameObject boss;

	public GameObject bossANIM;

	public bool skipIntro;

	public override void Start()
	{
		Physics.IgnoreLayerCollision(9, 9);
		Physics.IgnoreLayerCollision(13, 12);
		Physics.IgnoreLayerCollision(13, 13);
		base.Start();
		StartCoroutine_Auto(ActuallyStart());
	}

	public virtual IEnumerator ActuallyStart()
	{
		player = GameObject.Find("PlayerDummy");
		boss = GameObject.FindGameObjectWithTag("Boss");
		bossANIM = boss.transform.FindChild("telekinesisman").gameObject;
		if (skipIntro)
		{
			StartCoroutine_Auto(SwitchToGameMode());
			yield break;
		}
		// The title appears at this fraction of the clip. With a 4-second clip it shows after 2 s,
		// and the switch follows 2 s later.
		float pctToShowTitleAt = 0.5f;
		UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
		yield return new WaitForSeconds(1.5f);
		bossANIM.animation.PlayQueued("telekinesis_intro", QueueMode.PlayNow, PlayMode.StopAll);
		float bossAnimLength = bossANIM.animation["telekinesis_intro"].length;
		yield return new WaitForSeconds(bossAnimLength * pctToShowTitleAt);
		UnityEngine.Object.Instantiate(Resources.Load("Boss/BossTitle7"), new Vector3(0.5f, 0.5f, -1f), Quaternion.identity);
		yield return new WaitForSeconds(bossAnimLength * (1f - pctToShowTitleAt));
		yield return new WaitForSeconds(0f);
		StartCoroutine_Auto(SwitchToGameMode());
	}

	public virtual IEnumerator SwitchToGameMode()
	{
		Quaternion rotation = player.transform.rotation;
		Vector3 position = player.transform.position;
		// Position and rotation are read before Destroy so the new player prefab spawns exactly
		// where the dummy was.
		UnityEngine.Object.Destroy(player);
		UnityEngine.Object.Instantiate(Resources.Load("PlayerPrefab"), position, rotation);
		UnityEngine.Object.Instantiate(Resources.Load("Controls"), new Vector3(0f, 0f, 0f), Quaternion.identity);
		UnityEngine.Object.Instantiate(Resources.Load("Boss/BossHUD7"), GameManager.bossHUDPos, Quaternion.identity);
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		UnityEngine.Object.Destroy(mainCamera.GetComponent(typeof(LookAtObject)));
		mainCamera.AddComponent(typeof(FreeLookCamera));
		Camera cam = mainCamera.GetComponent(typeof(Camera)) as Camera;
		cam.fieldOfView = 60f;
		FreeLookCamera followPlayerComponent = mainCamera.GetComponent(typeof(FreeLookCamera)) as FreeLookCamera;
		// The low follow speed eases the camera onto the new player for 2 seconds before it
		// returns to its default speed.
		followPlayerComponent.followSpeed = 0.025f;
		yield return new WaitForSeconds(2f);
		followPlayerComponent.followSpeed = followPlayerComponent.defaultFollowSpeed;
		// The fight controller is added only after the camera delay, so the boss keeps its intro
		// behaviour during those 2 seconds.
		UnityEngine.Object.Destroy(boss.GetComponent(typeof(BossIntroController)));
		boss.AddComponent(typeof(Boss7FightController));
	}

	public override void RespawnPlayer()
	{
		// Respawning reloads the whole boss scene, so the intro plays again unless skipIntro is
		// set.
		Application.LoadLevel("Boss7");
	}

	public override void Main()
	{
	}
}
