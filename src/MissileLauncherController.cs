/*
 * Keeps a missile launcher loaded and firing at an airborne player. Update counts reloadCount down
 * and, once it is negative with no missile held, spawns missilePrefab under the missile_position
 * child. Within range the launcher turns horizontally to face along the direction from the player
 * to itself. If the player is off the ground and more than 5 units above it, Update starts
 * FireMissile, which broadcasts Fire after 0.7 s. Detonate stops all of this permanently.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MissileLauncherController
	: MonoBehaviour
{
    public bool hasMissile;
    public float reloadCount;
    public float reloadCountValue;
    public GameObject player;
    public CharacterController playerCtrl;
    public float turnSpeed;
    public float minFiringDistance;
    public float distToPlayer;
    public bool dead;
    public GameObject missilePrefab;

	public MissileLauncherController() {
        reloadCountValue = 5;
        turnSpeed = 2;
        minFiringDistance = 120;
    }

    public virtual void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        playerCtrl = (CharacterController)player.GetComponent(typeof(CharacterController));
    }

    public virtual void Update() {
        if (dead) return;
        reloadCount -= Time.deltaTime;
        if (!(reloadCount >= 0) && !hasMissile) {
            GameObject missile = (GameObject)Instantiate(missilePrefab, Vector3.zero, Quaternion.identity);
            missile.transform.parent = transform.Find("missile_position");
            missile.transform.localRotation = Quaternion.identity;
            missile.transform.localPosition = Vector3.zero;
            hasMissile = true;
        }
        distToPlayer = Vector3.Distance(transform.position, player.transform.position);
        // Range is minFiringDistance (120), shrinking to 5 while PlayerStats.Invisible is set, so
        // an invisible player is tracked only at close range.
        if (!(distToPlayer >= (!PlayerStats.Invisible ? minFiringDistance : 5))) {
            transform.forward = Vector3.Lerp(transform.forward, (transform.position - player.transform.position).normalized, (Time.deltaTime * turnSpeed));
            var flatForward = transform.forward;
            flatForward.y = 0;
            // Zeroing y keeps the launcher upright, so it turns only about the vertical axis.
            transform.forward = flatForward;
            if (hasMissile && !playerCtrl.isGrounded) if (!(player.transform.position.y <= transform.position.y + 5)) StartCoroutine(FireMissile());
        }
    }

    public virtual void LateUpdate() {}

    public virtual IEnumerator FireMissile() {
        hasMissile = false;
        // Clearing hasMissile at once stops Update from starting another FireMissile during the
        // 0.7 s wait, and it also starts the next reload.
        reloadCount = reloadCountValue;
        yield return new WaitForSeconds(0.7f);
        BroadcastMessage("Fire");
    }

    public virtual void Detonate() {
        if (hasMissile) {
            ScoreManager.AddScore(ScoreType.missileLauncher);
            Destroy(transform.Find("missile_position").gameObject);
        }
        dead = true;
    }
    public virtual void Main() {}
}
