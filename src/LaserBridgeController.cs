/*
 * Switches a laser bridge on and off on a timer. While it is off, the renderer of the "laserbars"
 * child and the collider under "colliderTransform" are both disabled.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LaserBridgeController : MonoBehaviour
{
	public Transform colliderTransform;

	public GameObject mainLaser;

	public BoxCollider boxCol;

	public Transform post1;

	public Transform post2;

	public float offTime;

	public float onTime;

	private float counter;

	public bool on;

	public LaserBridgeController()
	{
		offTime = 2;
		onTime = 6;
		on = true;
	}

	public virtual void Start()
	{
		mainLaser = transform.FindChild("laserbars").gameObject;
		colliderTransform = transform.FindChild("colliderTransform");
		boxCol = (BoxCollider)colliderTransform.gameObject.collider;
	}

	public virtual void Update()
	{
		// The counter starts at zero, so the first frame turns the bridge off. After that it stays
		// off for offTime (2 s by default) and on for onTime (6 s).
		counter -= Time.deltaTime;
		if (on)
		{
			if (!(counter >= 0f))
			{
				on = false;
				mainLaser.renderer.enabled = false;
				boxCol.enabled = false;
				counter = offTime;
			}
		}
		else if (!(counter >= 0f))
		{
			on = true;
			mainLaser.renderer.enabled = true;
			boxCol.enabled = true;
			counter = onTime;
		}
	}

	public virtual void Main()
	{
	}
}
