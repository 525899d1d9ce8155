/*
 * Drives a touch-aimed laser: each Attack call scans the touches for one inside a fixed screen
 * rectangle whose camera ray hits something within 50 units, turns the player toward that point
 * and keeps a beam aimed at it. When no such touch is found, the beam is destroyed and the glow
 * stops.
 */
using UnityEngine;

[System.Serializable]
public class TouchLaserPrimaryPower : BasePrimaryPower 
{
	public PlayerControl playerController;
	
	public float newBoltCount;
	
	private GameObject  electricAttackSound;
	private GameObject  laserAttack;
	
	public Vector3 laserTouchPoint;
	public int touchCount;
	public Touch touch;
	public Vector3 attackDirection;
	
	public override void Start ()
	{
		// Requires an object tagged Player that carries a PlayerControl component; without one,
		// this lookup throws.
		playerController = (PlayerControl)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerControl));
		buttonTextureName = "power_laser_joystick";
		touchDependant = true;
	}
			
	
	
	public override void  Update ()
	{
		if (inUse)
		{	
		}
	}
	
	public override void  Activate ()
	{	
	}
	
	public override void Attack ()
	{
		var attackPowerActive = false;

		touchCount = Input.touchCount;
		
		if (touchCount > 0)
		{
			for (var i = 0; i < touchCount; i++)
			{
				touch = Input.GetTouch(i);
				var joystickArea = new Rect(150,150,700,600);
				
				if (joystickArea.Contains(touch.position))
				{
					var ray = Camera.main.ScreenPointToRay(touch.position);
					RaycastHit hit = new RaycastHit();
					
					if (Physics.Raycast(ray, out hit, 50))
					{
						laserTouchPoint = hit.point;
						attackPowerActive = true;	

				 		// The direction is normalized before y is zeroed, so it is flat but may be
				 		// shorter than 1: an offset of (4, 3, 0) normalizes to (0.8, 0.6, 0) and
				 		// ends as (0.8, 0, 0).
				 		attackDirection = (hit.point - playerController.gameObject.transform.position).normalized;
						attackDirection.y = 0;
						playerController.SetAttackDirection(attackDirection);				
				
						// Only the first qualifying touch aims the laser.
						i = 1000;
						break;
					}
				}
			}
		}

		if (attackPowerActive)
			GoForLaser();
		else
			NoGoForLaser();
	}
	
	public virtual void GoForLaser ()
	{
		inUse = true;
		if (laserAttack == null)
		{
			// newBoltCount gives each new beam one second of life; later calls count it down by
			// frame time.
			newBoltCount = 1;
			laserAttack = (GameObject)Instantiate(Resources.Load("Powers/LaserBeam"), gameObject.transform.position, gameObject.transform.rotation);
			laserAttack.SendMessage("Attach", gameObject);
			PowerMaterialChange mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
			mc.StartUsingPower();
		}
		else
		{
			laserAttack.SendMessage("SetEndPoint", laserTouchPoint);
			newBoltCount -= Time.deltaTime;
			// After about a second the beam is destroyed; once it reads as null, the next call
			// spawns a fresh beam and restarts the count.
			if (newBoltCount < 0)
				Destroy(laserAttack);
		}

		animation.CrossFade("attack_sustained");
	}
	
	public virtual void NoGoForLaser()
	{
		inUse = false;
		animation.Blend("attack_sustained", 0.0f);
		if (laserAttack != null)
		{
			PowerMaterialChange mc = (PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange));
			mc.StopUsingPower();
			Destroy(laserAttack);
		}
	}
	
	public override void NoAttack ()
	{	
	}

	public override void CleanUp()
	{
		if (laserAttack != null)
			Destroy(laserAttack);
		if (electricAttackSound != null)
			Destroy(electricAttackSound);
	}
}
