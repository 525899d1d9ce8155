/*
 * Controls a laser turret that tracks the player inside a range. Each frame it turns the beam
 * toward the player, raycasts along it to place the beam end and keeps the looping sound in step.
 * Detonate scores the turret, removes the beam and sound, and stops all updates.
 */
using UnityEngine;

[System.Serializable]
public class LaserTurretController : MonoBehaviour
{
	GameObject player;
	
	public float activeDistance = 50;
	
	public Transform beamEnd;
	public Transform beamStart;
	
	public Transform turretTransform;
	public float turnSpeed = 1.0f;
	
	public GameObject laserSound;
	
	public float fireCount = 0;
	public float fireRateInSec = 0.5f;
	
	public bool dead = false;
	
	public RaycastHit hit;
    public float maxDistance = 100000;
	public int layermask = 9;
	
	public float hitDist;

	// Use this for initialization
	public virtual void Start ()
	{
		turretTransform = gameObject.transform;
		player = GameObject.FindWithTag("Player");
		laserSound = (GameObject)Instantiate(Resources.Load("Sounds/LaserTurretSound"),transform.position, Quaternion.identity);
		laserSound.transform.parent = transform;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(dead) return;
		
		float dist = Vector3.Distance(player.transform.position, turretTransform.position);
		// An invisible player must come within 5 units to be noticed; otherwise activeDistance
		// applies.
		if(dist < (PlayerStats.Invisible ? 5 : activeDistance))
		{
			// This vector points from the player to the beam start, so the raycast uses -forward
			// to reach the player.
			Vector3 direction = beamStart.position - player.transform.position;
			direction.Normalize();
			
			// The beam turns gradually; a larger turnSpeed turns it faster.
			beamStart.forward = Vector3.Lerp( beamStart.forward,direction , Time.deltaTime * turnSpeed);
			
			// When nothing is hit, beamEnd and hitDist keep their last values.
			if(Physics.Raycast(beamStart.position, -beamStart.forward, out hit, maxDistance, layermask))
			{
				beamEnd.position = hit.point;
				// Hit distance with 20 percent added: 10 becomes 12.
				hitDist = hit.distance * 1.2f;
			}
			
			if(!laserSound.audio.isPlaying)
				laserSound.audio.Play();
		}
		else
		{
			// Out of range, the beam end folds back onto its parent.
			beamEnd.localPosition = Vector3.zero;
			if(laserSound.audio.isPlaying)
				laserSound.audio.Stop();
		}
	}
	
	public virtual void Detonate()
	{
		ScoreManager.AddScore(ScoreType.laserTurret);
		
		Destroy(beamStart.gameObject);
		Destroy(laserSound);
		
		dead = true;
	}

    public virtual void Main() { //do not delete this function
    
	}

}
