/*
 * Damages any collider that carries PlayerStats by damage (2) on each physics step it stays inside
 * this trigger.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class Boss2RunOverController
	: MonoBehaviour
{
    public float damage;

	public Boss2RunOverController() {
        damage = 2;
    }

    public virtual void OnTriggerStay(Collider other) {
        PlayerStats playerComponent = (PlayerStats)other.GetComponent(typeof(PlayerStats));
        if (playerComponent != null) playerComponent.GotHit(damage);
    }
    public virtual void Main() {}
}
