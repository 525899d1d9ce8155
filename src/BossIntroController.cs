using UnityEngine;

/// <summary>
/// Keeps the boss held down by gravity during the intro; Boss1LevelManager replaces it with
/// BossFightController.
/// </summary>
public class BossIntroController : MonoBehaviour {
	public CharacterController character;
	public Transform mixTransform;
	public Vector3 movement;
	public float runSpeed = 7; // How fast the boss will run towards the player
	public float distToPlayer; // Distance to the player
	public GameObject targetObject; // The player that the boss is after
	
	// Use this for initialization
	public virtual void Start () {
		GameObject wooshHead = GameObject.Find("UpWoosher");
		// Stops the intro boss from colliding with the UpWoosher wind.
		Physics.IgnoreCollision(wooshHead.collider, gameObject.collider); // ignore head wind

		character = GetComponent(typeof(CharacterController)) as CharacterController;
		gameObject.transform.FindChild("shadow").gameObject.SetActiveRecursively(false); //don't need tornadoman shadow
		
		Reset();
	}
	
	public virtual void Reset ()
	{
		// Set up animation speed
		animation["tornadoman_intro"].speed = 0.5f;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		// Zero out the movement each frame
		movement = Vector3.zero;
		movement += Physics.gravity; // always be falling for now
		movement *= Time.deltaTime;
		
		// Move the boss
		character.Move(movement);

	}
}
