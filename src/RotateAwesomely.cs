/*
 * Spins the object about its local up axis every frame, scaled by elapsed time and rotateSpeed (2
 * by default).
 */
using System;
using UnityEngine;

[Serializable]
public class RotateAwesomely : MonoBehaviour
{
	public float rotateSpeed;

	public RotateAwesomely()
	{
		rotateSpeed = 2;
	}

	public virtual void Update()
	{
		transform.RotateAroundLocal(Vector3.up, Time.deltaTime * rotateSpeed);
	}

	public virtual void Main()
	{
	}
}
