/*
 * Throws itself forward with an impulse and a random spin on start, then destroys itself once
 * lifeTime has counted down below zero.
 */
using UnityEngine;

[System.Serializable]
public class TelekinesisObject : MonoBehaviour {
  public float lifeTime = 3.0f;
  public float throwForce = 75.0f;

  public	void Start () {
	gameObject.rigidbody.AddForce (transform.forward * throwForce, ForceMode.Impulse);
	// The torque uses a random vector inside the unit sphere scaled by throwForce, so each spin
	// strength is at most 75.
	gameObject.rigidbody.AddTorque (Random.insideUnitSphere * throwForce , ForceMode.Impulse);
   }

   public	void Update () {
    lifeTime -= Time.deltaTime;
    if (lifeTime < 0) Destroy (gameObject);
   }
}
