/*
 * When a trigger touches anything with PlayerStats in its children, it sends that object GotHit
 * with 25 damage and asks this object or its parents to Die.
 */
using System;
using UnityEngine;

[Serializable]
public class TornadoDamage : MonoBehaviour
{
	public float tornadoDamage = 25f;

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((PlayerStats)other.GetComponentInChildren(typeof(PlayerStats)) != null)
		{
			other.SendMessage("GotHit", tornadoDamage);
			SendMessageUpwards("Die");
		}
	}

	public virtual void Main()
	{
	}
}
