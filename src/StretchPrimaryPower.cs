/*
 * Drives a held stretch attack. While input is held, each Attack call either creates the stretch
 * object, which arms a 10-second count, or lowers that count by the frame time. When the count
 * goes below zero the object is removed. NoAttack on release resets the count to 0, so the next
 * press can create a new object. CleanUp and RemoveAttack tear down what is left.
 */
using UnityEngine;

[System.Serializable]
public class StretchPrimaryPower : BasePrimaryPower {


public	 float newAttackCount;
private	 GameObject attackSound;
private GameObject attackObject;


public	void Start () {
		buttonTextureName = "power_stretch_joystick";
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
				
				// After removal attackObject is empty but the count is negative, so calls keep
				// taking the else branch until NoAttack runs.
				if (attackObject == null && newAttackCount >= 0)
				{
				
					newAttackCount = 10;
					if ( GameManager.multiplayer )
						attackObject = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkStretchPower"),
		        	                      gameObject.transform.position,
		        	                      gameObject.transform.rotation, 0);
	else								
				attackObject = (GameObject)Instantiate(Resources.Load("Powers/StretchPower"),transform.position,transform.rotation);
										
					gameObject.GetComponentInChildren<PowerMaterialChange>().StartUsingPower();
				}
				else
				{
					
					// At 60 calls per second each call removes about 0.0167, so the count crosses
					// zero after roughly 600 calls.
					newAttackCount -= Time.deltaTime;
					// Once the count has run out no new object is made until NoAttack resets it
					// on release.
					if (newAttackCount < 0)
					{
						gameObject.GetComponentInChildren<PowerMaterialChange>().StopUsingPower();
						RemoveAttack();
					}
				}

animation.CrossFade("attack_stretch");

}

public override void NoAttack () 
{
inUse = false;
// Resetting to 0 rather than 10 still passes the >= 0 check, and the next spawn sets 10 again.
newAttackCount = 0;
	animation.Blend("attack_stretch",0);
	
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
				// The object's components receive Remove before it is destroyed.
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
