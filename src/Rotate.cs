/*
 * Spins its object about its local up axis at one radian per second.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class Rotate
	: MonoBehaviour
{
	public virtual void Update() {
        gameObject.transform.RotateAroundLocal(Vector3.up, Time.deltaTime);
    }
    public virtual void Main() {}
}
