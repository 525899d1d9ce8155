/*
 * Drives a missile that sits still until Fire is called. Fire gives it a strong launch impulse,
 * detaches it from its parent, turns on its exhaust particles and gravity, and sets flying. While
 * flying, Update counts down lifeTimer, homes toward the player only while the player is airborne,
 * and pushes the missile forward with a small impulse each frame.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class MissileController
	: MonoBehaviour
{
    public GameObject player;
    public CharacterController playerController;
    public ParticleEmitter emitter;
    public Rigidbody body;
    public bool flying;
    public float thrust;
    public float turnSpeed;
    public float lifeTimer;
    public Vector3 desiredDirection;

	public MissileController() {
        thrust = 20;
        turnSpeed = 3;
        lifeTimer = 10;
    }

    public virtual void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        playerController = (CharacterController)player.GetComponent(typeof(CharacterController));
        emitter = (ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter));
        emitter.emit = false;
        body = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        body.useGravity = false;
    }

    public virtual void Update() {
        if (flying) {
            lifeTimer -= Time.deltaTime;
            // Once the timer goes negative the missile explodes and is destroyed, so a missile
            // that hits nothing flies for about 10 seconds.
            if (!(lifeTimer >= 0)) {
                Instantiate(Resources.Load("NoBlastExplosion"), gameObject.transform.position, gameObject.transform.rotation);
                Destroy(gameObject);
            }
            if (!playerController.isGrounded) {
                desiredDirection = (player.transform.position - transform.position).normalized;
                // The lerp factor deltaTime*turnSpeed limits the turn rate: at 60 fps the missile
                // turns about 5% of the way toward the player each frame.
                transform.forward = Vector3.Lerp(transform.forward, desiredDirection, (Time.deltaTime * turnSpeed));
            }
            body.AddForce((transform.forward * Time.deltaTime) * thrust, ForceMode.Impulse);
        }
    }

    public virtual void Fire() {
        // Repeated calls are ignored, so a missile already in flight is not launched again.
        if (flying) return;
        Instantiate(Resources.Load("Sounds/MissileLaunch"), gameObject.transform.position, gameObject.transform.rotation);
        body.AddForce((transform.forward * Time.deltaTime) * (thrust * 10), ForceMode.Impulse);
        emitter.emit = true;
        transform.parent = null;
        body.useGravity = true;
        flying = true;
    }
    public virtual void Main() {}
}
