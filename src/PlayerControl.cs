/*
 * Moves a CharacterController from two on-screen sticks. The left stick is turned into a
 * camera-relative, flattened direction and eased speed. The right stick, when deflected, fires the
 * primary attack and turns the player toward it; otherwise the player faces its horizontal
 * velocity. Movement is scaled by unscaled frame time, so time scale does not change walking pace.
 * The shadow and dust effects follow the grounded state and speed.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[RequireComponent(typeof(CharacterController))]
[Serializable]
public class PlayerControl : MonoBehaviour
{
	public Joystick moveJoystick;

	public Joystick rotateJoystick;

	public float curSpeed;

	public float speed;

	public Vector2 rotationSpeed;

	public Vector3 movement;

	public Vector3 attackDir;

	public UnityScript.Lang.Array alienArr;

	public float walkSpeed;

	public float idleSpeed;

	public Transform cameraTransform;

	public ChristianAnimationController animationController;

	private Transform thisTransform;

	private CharacterController character;

	public PlayerStats playerStats;

	public ParticleEmitter dust;

	public GameObject shadow;

	public PlayerAttackController AttackCtrl;

	/// <summary>
	/// This bias is added before normalizing, so a centred stick gives a forward direction of
	/// (0,0,1) instead of normalizing a zero vector.
	/// </summary>
	public Vector3 minMovement;

	public PlayerControl()
	{
		speed = 20;
		rotationSpeed = new Vector2(50, 25);
		walkSpeed = 9;
		idleSpeed = 1;
		minMovement = new Vector3(0, 0, 0.1f);
	}

	public virtual void Start()
	{
		AttackCtrl = (PlayerAttackController)gameObject.GetComponent(typeof(PlayerAttackController));
		thisTransform = (Transform)GetComponent(typeof(Transform));
		character = (CharacterController)GetComponent(typeof(CharacterController));
		animationController = (ChristianAnimationController)GetComponent(typeof(ChristianAnimationController));
		character.detectCollisions = true;
		moveJoystick = (Joystick)GameObject.Find("leftPad").GetComponent(typeof(Joystick));
		rotateJoystick = (Joystick)GameObject.Find("rightPad").GetComponent(typeof(Joystick));
		cameraTransform = GameObject.Find("Main Camera").transform;
		playerStats = (PlayerStats)GetComponent(typeof(PlayerStats));
		dust = (ParticleEmitter)gameObject.GetComponentInChildren(typeof(ParticleEmitter));
		// The player must have a direct child named "shadow", or this lookup throws.
		shadow = gameObject.transform.FindChild("shadow").gameObject;
	}

	public virtual void Update()
	{
		if (character.isGrounded)
		{
			shadow.active = true;
			if (curSpeed > 0.1f)
			{
				dust.emit = true;
			}
			else
			{
				dust.emit = false;
			}
		}
		else
		{
			shadow.active = false;
			dust.emit = false;
		}
		movement = cameraTransform.TransformDirection(new Vector3(moveJoystick.position.x, 0, moveJoystick.position.y));
		movement += minMovement;
		movement.y = 0;
		movement.Normalize();
		// The direction is still computed while dead or without control, but nothing moves, turns
		// or attacks.
		if (playerStats.dead || playerStats.noControl)
		{
			return;
		}
		Vector2 absInput = new Vector2(Mathf.Abs(moveJoystick.position.x), Mathf.Abs(moveJoystick.position.y));
		// Speed follows the larger of the two absolute stick axes, times 2; for example with
		// x=0.5, y=0.8 it becomes 20*0.8*2=32.
		float targetSpeed = speed * ((!(absInput.x <= absInput.y)) ? absInput.x : absInput.y) * 2;
		// curSpeed closes a fraction of the gap each frame. At 60 fps that is 10/60, about one
		// sixth, so a jump from 0 to 32 reaches about 5.3 after one frame.
		curSpeed = Mathf.Lerp(curSpeed, targetSpeed, Time.deltaTime * 10f);
		movement *= curSpeed;
		if (playerStats.useGravity)
		{
			// Gravity is added after speed scaling, so it acts as a constant downward velocity
			// rather than an accumulating fall speed.
			movement += Physics.gravity;
		}
		if (Time.timeScale > 0)
		{
			// Time.deltaTime is already scaled, so dividing by timeScale restores real frame time.
			// For example, at timeScale 0.5 a deltaTime of 0.008 becomes 0.016. The timeScale > 0
			// guard skips movement while paused and avoids dividing by zero.
			movement *= Time.deltaTime * (1f / Time.timeScale);
			character.Move(movement);
			movement.y = 0;
			movement.Normalize();
			// Any non-zero deflection of the right stick counts as attacking.
			if (Vector3.Magnitude(rotateJoystick.position) > 0)
			{
				AttackCtrl.PrimaryAttack();
				attackDir = cameraTransform.TransformDirection(new Vector3(rotateJoystick.position.x, 0, rotateJoystick.position.y));
				attackDir.y = 0;
				attackDir.Normalize();
				FaceAttackDirection();
			}
			else
			{
				AttackCtrl.NoAttack();
				attackDir = movement;
				FaceMovementDirection();
			}
		}
	}

	public virtual void SetAttackDirection(Vector3 direction)
	{
		attackDir = direction;
		FaceAttackDirection();
	}

	public virtual void FaceAttackDirection()
	{
		thisTransform.forward = attackDir.normalized;
	}

	public virtual void FaceMovementDirection()
	{
		Vector3 flatVelocity = character.velocity;
		flatVelocity.y = 0;
		// Below 0.1 units of horizontal speed, the current facing is kept instead of turning
		// toward a near-zero vector.
		if (!(flatVelocity.magnitude <= 0.1f))
		{
			thisTransform.forward = flatVelocity.normalized;
		}
	}

	public virtual void SpeedBoost()
	{
		// This fixes the base speed at 40 and SpeedNormal fixes it at 20, whatever value speed
		// held before.
		speed = 40f;
	}

	public virtual void SpeedNormal()
	{
		speed = 20f;
	}

	public virtual void OnEndGame()
	{
		moveJoystick.Disable();
		rotateJoystick.Disable();
		// Disabling the component stops Update, so no further movement or attacks are processed.
		enabled = false;
	}

	public virtual void Main()
	{
	}
}
