/*
 * Boss girder projectile: on Start it gets one impulse of 75 along its right axis and then
 * destroys itself once the 15-second timer runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class BossGirderController : MonoBehaviour
{
	public GameObject player;

	private float girderForce;

	public float timer;

	public BossGirderController()
	{
		girderForce = 75f;
		timer = 15f;
	}

	public virtual void Start()
	{
		BlastTowardPlayer();
	}

	public virtual void BlastTowardPlayer()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		float distToPlayer = Vector3.Distance(player.transform.position, this.gameObject.transform.position);
		// Within 10 units the girder keeps its spawn orientation; beyond that its right axis is
		// first aimed at the player.
		if (!(distToPlayer <= 10f))
		{
			this.gameObject.transform.right = (player.transform.position - this.gameObject.transform.position).normalized;
		}
		this.rigidbody.AddForce(this.gameObject.transform.right * girderForce, ForceMode.Impulse);
	}

	public virtual void Update()
	{
		timer -= Time.deltaTime;
		if (!(timer >= 0f))
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
