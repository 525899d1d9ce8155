/*
 * Keeps an electric effect's core on a character's right hand. Attach finds the hand and ribs
 * bones and parents the effect to the character. LateUpdate, which runs after animation, then
 * moves the core to the hand and faces it opposite the ribs.
 */
using UnityEngine;

public class ElectricAttack : MonoBehaviour {
	private Transform attachTransform;
	private Transform directionTransform;
	private Transform coreTransform;
	
	
	// Use this for initialization
	void Start () {
		coreTransform = gameObject.transform.Find("electric_core");
	}
	
	public void Attach (GameObject gO) {
		attachTransform = gO.transform.Find("christian/ribs/chest/arm_r/forearm_r/hand_r");
		directionTransform = gO.transform.Find("christian/ribs");
		gameObject.transform.parent = gO.transform;
	}

	public void SetEndPoint(Transform trans){
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void LateUpdate () {
		if(attachTransform != null){
			coreTransform.position = attachTransform.position;
			coreTransform.up = Vector3.up;
			coreTransform.forward = -directionTransform.forward;
		}
	}

	/// <summary>
	/// Sends GotHit with 5 every physics step, only to objects carrying EnemyStats.
	/// </summary>
	void OnTriggerStay (Collider other) {
		var enemyStats = other.gameObject.GetComponent(typeof(EnemyStats)) as EnemyStats;
		if(enemyStats != null){
			other.gameObject.SendMessage("GotHit",5);
		}
	}


}
