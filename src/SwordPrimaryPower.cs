/*
 * Drives a held sword attack. The first Attack call while held creates the sword, with a sword
 * sound attached to it, and arms a 10-second count. Later calls lower the count by the frame time
 * and remove the sword once it goes below zero. NoAttack on release resets the count to 0 and
 * removes any sword, so the next press can make a new one.
 */
using UnityEngine;

[System.Serializable]
public class SwordPrimaryPower : BasePrimaryPower {


public	 float newAttackCount;
private	 GameObject attackSound;
private GameObject attackObject;


public	void Start () {
		buttonTextureName = "power_sword_joystick";
		touchDependant = false;
}

public void Update () 
{

}

public override void Activate ()
{

}

public override void Attack () 
{	
	inUse = true;
				
				// A negative count blocks a new sword even after the old one is gone, until
				// NoAttack sets it back to 0.
				if (attackObject == null && newAttackCount >= 0)
				{
				
					newAttackCount = 10;
					if ( GameManager.multiplayer )
						attackObject = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkSwordPower"),
		        	                      gameObject.transform.position,
		        	                      gameObject.transform.rotation, 0);
	else								
				attackObject = (GameObject)Instantiate(Resources.Load("Powers/SwordPower"),transform.position,transform.rotation);
										
									// A sound is only made when none exists. Because it is
									// parented to the sword, it is destroyed along with the sword,
									// and the next sword then gets a fresh one.
									if (attackSound == null)
									{
										attackSound = (GameObject)Instantiate(Resources.Load("Sounds/SwordSound"),Vector3.zero,gameObject.transform.rotation);
										attackSound.transform.parent = attackObject.transform;
										// The sound was spawned at the origin, so zeroing the
										// local position moves it onto the sword.
										attackSound.transform.localPosition = Vector3.zero;
									}
					gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();
				}
				else
				{
					
					// At 60 calls per second the count lasts about 600 calls before the sword is
					// removed.
					newAttackCount -= Time.deltaTime;
					// Once the count has run out no new sword is made until NoAttack resets it on
					// release.
					if (newAttackCount < 0)
					{
						gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
						RemoveAttack();
					}
				}

animation.CrossFade("attack_melee");

}

public override void NoAttack () 
{
	inUse = false;
	// 0 passes the >= 0 check, so the next press spawns at once.
	newAttackCount = 0;
	animation.Blend("attack_melee",0);
	
		if (attackObject != null)
		{	
			gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
			RemoveAttack();

		}
}

public override void CleanUp () {
RemoveAttack();
if (attackSound != null)
	Destroy(attackSound);
}

public void RemoveAttack(){
	if (attackObject != null)
		if ( GameManager.multiplayer )
			{
				// Sends Remove to the sword's components before destroying it.
				attackObject.SendMessage("Remove");
				Destroy(attackObject);
			}
		else	
			{
				attackObject.SendMessage("Remove");
				Destroy(attackObject);
			}
}
}
