/*
 * Moves a laser bolt along its negative local x axis at speed units per second and destroys it
 * once lifeTime drops below zero. On any trigger contact it damages a PlayerStats holder and
 * destroys itself.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class LaserController
	: MonoBehaviour
{
    public float speed;
    public float lifeTime;
    public float damage;

	public LaserController() {
        speed = 50;
        lifeTime = 10;
        damage = 15;
    }

    public virtual void Start() {}

    public virtual void Update() {
        gameObject.transform.position -= ((gameObject.transform.right * speed) * (Time.deltaTime));
        lifeTime -= Time.deltaTime;
        if (!(lifeTime >= 0)) Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider other) {
        PlayerStats playerComponent = (PlayerStats)other.GetComponent(typeof(PlayerStats));
        if (playerComponent != null) playerComponent.GotHit(damage);
        Destroy(gameObject);
    }
    public virtual void Main() {}
}
