/*
 * Fires a telekinesis throw toward a touched point. Attack scans the touches and takes the first
 * one that is inside a screen rectangle and whose camera ray hits something within 100 units. It
 * starts TelekinesisAttack and turns the player flat toward the hit point. TelekinesisAttack
 * spawns the power object above the player, aimed at the point, and holds inUse for half a second
 * so no new throw starts meanwhile.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TelekinesisPrimaryPower : BasePrimaryPower {

		public	 PlayerControl playerController;
		private	 GameObject AttackSound;
		private GameObject attack;
		public	 int touchCount;
		public	 Touch touch;

public void Start () {
		// An object tagged Player with a PlayerControl is required, or playerController stays
		// null.
		playerController = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerControl)) as PlayerControl;
		buttonTextureName = "power_telekinesis_joystick";
		touchDependant = true;
}

public void Update () 
{
}

public override void Activate ()
{

}

public override void Attack () 
{
	if (!inUse)
	{
		touchCount = Input.touchCount;
		if (touchCount > 0)
		{
		
			for (int i = 0; i < touchCount; i++)
			{
			
			
				touch = Input.GetTouch(i);
				
				// Check touch against input map
				if(new Rect(150,150, 700,600).Contains(touch.position)){
			 		Ray Attackray = Camera.main.ScreenPointToRay (touch.position);
					RaycastHit AttackrayHit = new RaycastHit();
					
					if (Physics.Raycast (Attackray, out AttackrayHit, 100 )) {
					
						StartCoroutine(TelekinesisAttack(AttackrayHit.point));
						Vector3 attackDir = AttackrayHit.point-playerController.gameObject.transform.position;

						attackDir = attackDir.normalized;
						attackDir.y = 0;
						playerController.SetAttackDirection(attackDir);
						

						// This ends the loop so only the first touch that hits something fires.
						i = 1000;
					}
				
				}
				
			}
		}
	}
}




public IEnumerator TelekinesisAttack(Vector3 point)
{
		// StartCoroutine runs up to the first yield immediately, so inUse is already set when
		// Attack returns.
		inUse = true;

// The throw starts 10 units above the player, and the rotation points from there to the target.
Vector3 startPos = transform.position + new Vector3(0,10,0);

Quaternion directionQuad = Quaternion.identity;
		directionQuad.SetLookRotation((point-startPos).normalized, Vector3.up);

Instantiate(Resources.Load("Sounds/TeleSound"),transform.position,Quaternion.identity);
attack = (GameObject)Instantiate(Resources.Load("Powers/TelekinesisPower"),startPos, directionQuad);

animation.CrossFadeQueued("telekinesis_throw", 0.1f, QueueMode.PlayNow);

yield return new WaitForSeconds(.5f);

inUse = false;
}

public override void NoAttack () 
{
}

public override void CleanUp () 
{
RemoveAttack();
if (AttackSound != null)
	Destroy(AttackSound);
}

public void RemoveAttack(){
	if (attack != null)
		Destroy(attack);
}
}
