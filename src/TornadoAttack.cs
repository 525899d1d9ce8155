/*
 * Moves a short-lived projectile that homes in on the player. It starts moving forward, bends
 * toward the player each frame, slows down steadily, falls under gravity and destroys itself after
 * five seconds or when it rises above a height of 35.
 */
using System;
using UnityEngine;

[Serializable]
public class TornadoAttack : MonoBehaviour
{
	public float speed = 15f;
	public float seekSpeed = 5f;
	public GameObject thePlayer;
	public Vector3 direction;
	public Vector3 movement;
	public CharacterController character;
	public Vector3 velocity;
	public Vector3 dirToPlayer = Vector3.zero;
	public float lifeRemaining = 5f;

	public virtual void Start()
	{
		thePlayer = GameObject.FindGameObjectWithTag("Player");
		// The player's collider is ignored so the controller passes through it; hits are left to a
		// trigger.
		Physics.IgnoreCollision(thePlayer.collider, gameObject.collider);
		direction = gameObject.transform.forward;
		character = (CharacterController)GetComponent(typeof(CharacterController));
		velocity = direction * speed;
	}

	public virtual void Update()
	{
		if (thePlayer != null)
		{
			dirToPlayer = thePlayer.transform.position - gameObject.transform.position;
			dirToPlayer.Normalize();
		}
		// The pull toward the player grows with time. If the player is gone, the last direction
		// keeps being used.
		velocity += dirToPlayer * Time.deltaTime * seekSpeed;
		movement = Vector3.zero;
		movement += velocity;
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		character.Move(movement);
		// Velocity is scaled by 0.99 every frame, so the homing pull gradually takes over from the
		// initial push.
		velocity *= 0.99f;
		lifeRemaining -= Time.deltaTime;
		if (!((double)lifeRemaining >= 0))
		{
			Die();
		}
		if (!(transform.position.y <= 35))
		{
			Die();
		}
	}

	public virtual void Die()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
