/*
 * Plays the boss scene's opening and then hands control to the fight. Start turns off two
 * layer-collision pairs and launches ActuallyStart, which finds the player dummy and the boss,
 * then plays the loading transition, the boss intro animation and the title. After that it starts
 * SwitchToGameMode, or starts it at once when skipIntro is set. SwitchToGameMode swaps the dummy
 * for a playable player, adds the controls, the HUD and a free-look camera, and later swaps the
 * boss's intro controller for the fight controller.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Boss2LevelManager
	: BaseLevelManager
{
    public GameObject player;
    public GameObject boss;
    public GameObject bossANIM;
    public bool skipIntro;

    public override void Start() {
        Physics.IgnoreLayerCollision(9, 9);
        Physics.IgnoreLayerCollision(13, 12);
        base.Start();
        StartCoroutine(ActuallyStart());
    }

    public override IEnumerator ActuallyStart() {
        player = GameObject.Find("PlayerDummy");
        boss = GameObject.FindGameObjectWithTag("Boss");
        bossANIM = boss.transform.FindChild("laserman").gameObject;
        if (skipIntro) {
            StartCoroutine(SwitchToGameMode());
            yield break;
        }
        // Fraction of the intro clip that plays before the title appears. With a 4-second clip the
        // title shows at 2 s, and the sequence then waits another 2 s plus 1 s.
        float pctToShowTitleAt = 0.5f;
        Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        bossANIM.animation.PlayQueued("laserman_intro", 
                                      QueueMode.PlayNow, 
                                      PlayMode.StopAll);
        float bossAnimLength = bossANIM.animation["laserman_intro"].length;
        yield return new WaitForSeconds(bossAnimLength * pctToShowTitleAt);
        ((ScrollingTexture)boss.GetComponentInChildren(typeof(ScrollingTexture))).SendMessage("StopAnimating");
        Instantiate(Resources.Load("Boss/BossTitle2"), new Vector3(0.5f, 0.5f, -1), Quaternion.identity);
        yield return new WaitForSeconds(bossAnimLength * (1 - pctToShowTitleAt));
        yield return new WaitForSeconds(1);
        StartCoroutine(SwitchToGameMode());
    }

    public override IEnumerator SwitchToGameMode() {
        ((ScrollingTexture)boss.GetComponentInChildren(typeof(ScrollingTexture))).SendMessage("StartAnimating");
        Quaternion rotation = player.transform.rotation;
        Vector3 position = player.transform.position;
        // The dummy's pose is read before it is destroyed, so the playable prefab spawns exactly
        // where the dummy stood.
        Destroy(player);
        Instantiate(Resources.Load("PlayerPrefab"), 
                    position, 
                    rotation);
        Instantiate(Resources.Load("Controls"), new Vector3(0, 0, 0), Quaternion.identity);
        Instantiate(Resources.Load("Boss/BossHUD2"), GameManager.bossHUDPos, Quaternion.identity);
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        Destroy((LookAtObject)mainCamera.GetComponent(typeof(LookAtObject))); 
        mainCamera.AddComponent(typeof(FreeLookCamera)); 
        Camera cam = (Camera)mainCamera.GetComponent(typeof(Camera));
        cam.fieldOfView = 60;
        FreeLookCamera followPlayerComponent = (FreeLookCamera)mainCamera.GetComponent(typeof(FreeLookCamera));
        // For two seconds the camera follows slowly, easing from the intro view onto the new
        // player, then it returns to its default speed.
        followPlayerComponent.followSpeed = 0.025f;
        yield return new WaitForSeconds(2f);
        followPlayerComponent.followSpeed = followPlayerComponent.defaultFollowSpeed;
        Destroy((BossIntroController)boss.GetComponent(typeof(BossIntroController))); 
        boss.AddComponent(typeof(Boss2FightController)); 
    }

    public override void RespawnPlayer() {
        // Dying reloads the whole scene, which replays the intro.
        Application.LoadLevel("Boss2");
    }
    public override void Main() {}
}
