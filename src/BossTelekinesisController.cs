/*
 * Spawns a thrown object aimed at the player. Start waits delay seconds, then FireObject faces the
 * player, launches a random Tele prefab with an impulse and spin, and destroys this spawner.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossTelekinesisController : MonoBehaviour 
{
	public float delay = 0.125f;
	public Transform playerTransform;
	
	public float throwForce = 50f;

	// Use this for initialization
	public virtual IEnumerator Start () 
	{
		playerTransform = (GameObject.FindGameObjectWithTag("Player")).transform;

		yield return new WaitForSeconds(delay);
		FireObject();
	}
	
	public virtual void FireObject()
	{
		// The integer Random.Range gives 0 to 4, so rand is 1 to 5, choosing Tele1 to Tele5.
		int rand = Random.Range(0,5) + 1;

		// Facing the player first makes the forward impulse below fly toward them.
		transform.LookAt(playerTransform);

		var teleObject = (GameObject)Instantiate(Resources.Load("TeleObjects/Tele" + rand) , gameObject.transform.position, gameObject.transform.rotation);
		teleObject.transform.BroadcastMessage("ToEnemy");
		teleObject.rigidbody.AddForce(gameObject.transform.forward * throwForce, ForceMode.Impulse);
		teleObject.rigidbody.AddTorque (Random.insideUnitSphere * throwForce, ForceMode.Impulse);

		Destroy(gameObject);
	}

	// Update is called once per frame
	public virtual void Update () 
	{
	
	}

    public virtual void Main() { //do not delete this function
    
	}

}
