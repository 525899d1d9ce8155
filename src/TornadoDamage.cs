using System;
using UnityEngine;

[Serializable]
public class TornadoDamage : MonoBehaviour
{
	public float tornadoDamage = 25f;

	/// <summary>
	/// Damages only colliders with a PlayerStats on them or a child, then tells the parent tornado
	/// to Die.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if ((PlayerStats)((Component)other).GetComponentInChildren(typeof(PlayerStats)) != null)
		{
			((Component)other).SendMessage("GotHit", tornadoDamage);
			((Component)this).SendMessageUpwards("Die");
		}
	}

	public virtual void Main()
	{
	}
}
