/*
 * Gives each spawned drop a random yaw, pitch 270 and a random offset of up to 5 units on x and z.
 * It then aims and fires the body along a jittered downward direction and destroys the object one
 * second later. Start runs as a coroutine, so the wait falls between the impulse and the destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RainController : MonoBehaviour
{
	private float force = 50f;

	public virtual IEnumerator Start()
	{
		Quaternion localRotation = transform.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		eulerAngles.y = UnityEngine.Random.Range(0, 360);
		localRotation.eulerAngles = eulerAngles;
		transform.localRotation = localRotation;

		Quaternion localRotation2 = transform.localRotation;
		Vector3 eulerAngles2 = localRotation2.eulerAngles;
		eulerAngles2.x = 270;
		localRotation2.eulerAngles = eulerAngles2;
		transform.localRotation = localRotation2;

		float newX = transform.position.x + UnityEngine.Random.Range(-5f, 5f);
		Vector3 position = transform.position;
		position.x = newX;
		transform.position = position;

		float newZ = transform.position.z + UnityEngine.Random.Range(-5f, 5f);
		Vector3 position2 = transform.position;
		position2.z = newZ;
		transform.position = position2;

		Vector3 forceDirection = new Vector3(0f, -1f, 0f);
		// The jitter is at most 0.35 long, so y stays between -1.35 and -0.65 and the drop always
		// heads down.
		forceDirection += UnityEngine.Random.insideUnitSphere * 0.35f;
		transform.forward = forceDirection.normalized;
		// The direction is not normalized, so the impulse is between 50 × 0.65 = 32.5 and 50 ×
		// 1.35 = 67.5.
		rigidbody.AddForce(forceDirection * force, ForceMode.Impulse);
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(gameObject);
	}

	public RainController()
	{
	}

	public virtual new void Main()
	{
	}
}
