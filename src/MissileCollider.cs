/*
 * A missile's trigger collider: any contact damages a PlayerStats holder by 75, spawns an
 * explosion at this point and destroys the parent object, removing the whole missile.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class MissileCollider
	: MonoBehaviour
{
    public float damage;

	public MissileCollider() {
        damage = 75;
    }

    public virtual void OnTriggerEnter(Collider other) {
        PlayerStats playerComponent = (PlayerStats)other.GetComponent(typeof(PlayerStats));
        if (playerComponent != null) playerComponent.GotHit(damage);
        Instantiate(Resources.Load("NoBlastExplosion"), gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject.transform.parent.gameObject);
    }
    public virtual void Main() {}
}
