using UnityEngine;

public class VortexController : MonoBehaviour {

	public float lifeTime = 5.0f;
	public float radius = 15.0f;

	public void Update () {

		// Self-destruct timer
		lifeTime -= Time.deltaTime;
		if (lifeTime < 0) {
			BlastEnemiesOut();
			Destroy(gameObject);
		} else {
			PullEnemiesIn();
		}
	}

	public void PullEnemiesIn () {

		// Every collider in the sphere is checked again each frame while the vortex lives.
		Collider[] hitTargets = Physics.OverlapSphere (gameObject.transform.position, radius);

		foreach (Collider trgt in hitTargets) {
			if (trgt) {
				// Only pull enemies and shots
				if (trgt.tag == "Enemy" || trgt.tag == "Shot") {

					Vector3 distance = trgt.transform.position - gameObject.transform.position;
					// Flattening before normalizing keeps the pull horizontal, so heights are
					// kept.
					distance.y = 0;
					float flatDist = distance.magnitude;
					distance.Normalize();

					// Interpolate gravitational value by the distance between the points
					float currDist = Vector3.Distance(trgt.transform.position, gameObject.transform.position);

					// Only affect those inside the radius
					if (currDist < radius) {
						// Check if the target is on the center
						if (currDist > 1) {
							// The step is radius/distance capped at 5 per frame and at the flat
							// distance left, so it stops at the centre: at distance 10 with radius
							// 15 it moves 1.5, and at 2 it moves 2.
							trgt.gameObject.transform.position = trgt.gameObject.transform.position - distance * Mathf.Min(Mathf.Min(5.0f, radius/currDist), flatDist);
						} else {
							// Walk them into the centre if possible
							Vector3 position = trgt.gameObject.transform.position;
							// Within 1 unit, targets snap to the centre on x and z so the step
							// cannot overshoot.
							position.x = transform.position.x;
							position.z = transform.position.z;
							trgt.gameObject.transform.position = position;
						}
					}
				}
			}
		}
	}

	public void BlastEnemiesOut() {
		// Runs once, just before the vortex is destroyed, on whatever is in range at that moment.
		Collider[] hitTargets = Physics.OverlapSphere (gameObject.transform.position, radius);


		foreach (Collider trgt in hitTargets) {
		if (trgt) {
			if (trgt.tag == "Enemy" || trgt.tag == "Shot") {
				Vector3 randomDirection = Random.onUnitSphere;
				// Zeroing y after picking a point on the sphere gives a horizontal push of at most
				// 5 units, and often less.
				randomDirection.y = 0;
				randomDirection *= 5;
				Vector3 position = trgt.gameObject.transform.position;
				position.x = position.x + randomDirection.x;
				position.z = position.z + randomDirection.z;
				trgt.gameObject.transform.position = position;
			}
		}
		}
	}
}
