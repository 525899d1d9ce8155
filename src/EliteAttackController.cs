using UnityEngine;
using System.Collections;

[System.Serializable]
public class EliteAttackController : MonoBehaviour {
	public GameObject player;
	public CharacterController playerCharacterController;
	public Transform playerChestTransform;
	public float attackTime = 0.3f;			// how long until elite is free to attack again
	public int attackDamage = 10;			// how much damage does it do if hits
	public float accuracy = 0.25f;
	private float magicAimingValue = 0.01f;
	public bool busy;
	public Transform gunTransform;
	public Vector3 fireDirection;
	public float distToPlayer;
	private float accuracyModifier;


	public void Start() {
		gunTransform = gameObject.transform.Find("Bone001/Bone002/Bone003/Bone006/Bone007");

		// find objects and set any variables we need
		player = GameObject.FindWithTag("Player");
		playerCharacterController = player.GetComponent(typeof(CharacterController)) as CharacterController;
		playerChestTransform = player.transform.Find("christian/ribs");
		busy = false;
	}
	
	
	public IEnumerator AttackPlayer() {
		// fire an energy bolt at the player, leading the shot by the player's velocity
		if (busy) yield break;
		// Set before the first yield so repeated AttackPlayer messages sent every frame while in
		// range start no overlapping volleys.
		busy = true;
		
		// attack animation
		animation.CrossFadeQueued("elite_attack_once", 0.1f, QueueMode.PlayNow);
		
		
		// The bolt leaves 0.2 seconds into the attack animation, so the aim uses the player's
		// position at that moment, not when the attack began.
		yield return new WaitForSeconds(0.2f);

		distToPlayer = Vector3.Distance(playerChestTransform.position, gunTransform.position);
		accuracyModifier = 1 + Random.Range(-accuracy, accuracy);
		
		// Aim at the chest plus a lead of player velocity times distance times 0.01, scaled by a
		// random 0.75 to 1.25 at the default accuracy; e.g. velocity 10 at distance 30 leads by
		// about 3 units.
		fireDirection = (playerChestTransform.position + playerCharacterController.velocity * distToPlayer * magicAimingValue * accuracyModifier - gunTransform.position);
		
		GameObject bolt = Instantiate(Resources.Load("EliteEnergyBoltPrefab"), gunTransform.position, gameObject.transform.rotation) as GameObject;
		gunTransform.TransformDirection(fireDirection);
		bolt.SendMessage("EliteFire", fireDirection);
		// Keeps the new bolt from colliding with the elite that fired it from inside its own
		// collider.
		Physics.IgnoreCollision(gameObject.collider, bolt.collider);

		// elite now allowed to attack again
		yield return new WaitForSeconds(attackTime);
		
		// The elite is busy for 0.2 seconds plus attackTime in total, 0.5 seconds at the defaults.
		busy = false;
	}
}
