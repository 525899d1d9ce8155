/*
 * Moves a tornado along its starting forward direction at a fixed speed, with gravity, through its
 * CharacterController, and destroys it when its lifetime ends or it nearly stops.
 */
using UnityEngine;

public class TornadoController : MonoBehaviour {

	public float lifeTime = 7.0f;
	public float speed = 25.0f;
	public GameObject activeGameObject;
	public Vector3 direction;
	public Vector3 movement;
	public CharacterController character;
	public Vector3 velocity;

	public void Start () {
		activeGameObject = gameObject;
		character = GetComponent<CharacterController>();

		direction = activeGameObject.transform.forward;
		character = GetComponent<CharacterController>();
		// The direction is read only once, so turning the object later does not steer it.
		velocity = direction * speed;
	}

	public void Update () {
		// Self-destruct timer
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0)
			Destroy(gameObject);
		movement = Vector3.zero;
		movement += velocity;
		movement += Physics.gravity;
		movement *= Time.deltaTime;
		character.Move(movement);
		// If the tornado is blocked it stops moving, so a speed under 0.25 ends it early.
		if (character.velocity.magnitude < 0.25f)
			Destroy(gameObject);
	}
}
