using UnityEngine;

[System.Serializable]
public class FreezePrimaryPower : BasePrimaryPower {
	public PlayerControl playerController;
	public Transform attachTransform;
	/// <summary>
	/// Counts down while the trigger is held; the beam is removed after 10 seconds.
	/// </summary>
	public float newAttackCount;			//duration of current attack
	
	private GameObject attackSound;

	private GameObject attackObject;
	
	public Vector3 laserTouchPoint;

	
	public override void Start () {
		buttonTextureName = "power_freeze_joystick";	
		touchDependant = false;								//whether to use touch on a button to Attack
	
	}
	
	public override void Update () {
		// Find playercontroller on first update
		if (playerController == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
				playerController = (PlayerControl)player.GetComponent(typeof(PlayerControl));
		}
	}
	
	public override void Activate () {
		// Find playercontroller on first activate just incase we've not done so earlier
		if (playerController == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
				playerController = (PlayerControl)player.GetComponent(typeof(PlayerControl));
		}
	}
	
	public override void Attack () {		
		inUse = true;					
		// Creates the effect on the first held frame; later frames only count down.
		if (attackObject == null && newAttackCount >= 0) {			//if no attack exists and time is left, create it
			newAttackCount = 10;
			if (GameManager.multiplayer) {
				attackObject = (GameObject)Network.Instantiate(Resources.Load("Network/NetworkFreezePower"), gameObject.transform.position, gameObject.transform.rotation, 0);
			} else {
				attackObject = (GameObject) Instantiate(Resources.Load("Powers/FreezePower"), gameObject.transform.position, gameObject.transform.rotation);
			}
			if (attachTransform == null)
			{
				if (player == null)
					player = GameObject.FindGameObjectWithTag("Player");
				// The hand transform is looked up once and reused for later attacks.
				attachTransform = player.transform.FindChild("christian/ribs/chest/arm_r/forearm_r/hand_r/palm_r");
			}

			// The sound is created once and parented to the effect so it follows the beam.
			if (attackSound == null) {
				attackSound = (GameObject)Instantiate(Resources.Load("Sounds/FreezeSound"), Vector3.zero, gameObject.transform.rotation);
				attackSound.transform.parent = attackObject.transform;
				attackSound.transform.localPosition = Vector3.zero;
			}
			// Attach places the effect at the hand and resets its start and end points.
			attackObject.SendMessage("Attach", attachTransform);
	

			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StartUsingPower();
		}
		else {											//if attack exists, countdown until destroyed
			// Once the count has run out no new beam is made until NoAttack resets it on release.
			newAttackCount = newAttackCount - Time.deltaTime;
			if (newAttackCount < 0) {
				((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
				RemoveAttack();
			}
			
		}
		animation.CrossFade("attack_still");  
	}
	public override void NoAttack () {
		inUse = false;
		newAttackCount = 0;
		animation.Blend("attack_still", 0);

		if (attackObject != null) {						//when trigger released, remove attack
			((PowerMaterialChange)gameObject.GetComponentInChildren(typeof(PowerMaterialChange))).StopUsingPower();
			RemoveAttack();
		}
	}
	
	public override void CleanUp () {
		
		RemoveAttack();
		// Only CleanUp destroys the sound; NoAttack leaves it for the next beam.
		if (attackSound != null)
			Destroy(attackSound);
	}
	
	public override void RemoveAttack () {			//shorthand destruction method
		if (GameManager.multiplayer) {
			if (attackObject != null) {
				// Buffered RPCs are cleared before the networked object is destroyed.
				Network.RemoveRPCs(attackObject.networkView.viewID);
				Network.Destroy(attackObject);	
			} 
		} else {
			if (attackObject != null)
				Destroy(attackObject);
		}
	}
	
	
	
}
