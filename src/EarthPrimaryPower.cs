/*
 * Fires the earth power at a touched point. Attack scans the current touches, raycasts from the
 * first one inside a fixed screen rectangle, and starts EarthAttack at the hit point while turning
 * the player toward it. EarthAttack holds inUse for 0.25 seconds, which is what keeps Attack from
 * firing again in that window.
 */
using UnityEngine;
using System.Collections;

public class EarthPrimaryPower : BasePrimaryPower {
	public 	PlayerControl playerController;
	private GameObject AttackSound;
	private GameObject attack;
	
	public int touchCount;
	public Touch touch;
	override public void Start(){
		
		playerController =GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerControl)) as PlayerControl;
		buttonTextureName = "power_earth_joystick";
		touchDependant = true;
	}
	
	override public void Update(){
	}
		
	override public void Activate(){
	}
	
	override public void Attack (){
		if(!inUse){
			touchCount = Input.touchCount;
			if(touchCount > 0){
				for(int i =0; i < touchCount; i ++){
					touch = Input.GetTouch(i);
					// The rectangle spans x 150 to 850 and y 150 to 750 in screen pixels, so a
					// touch at (100, 400) is skipped and one at (400, 400) is used.
					if(new Rect(150,150,700,600).Contains(touch.position)){
						Ray ray = Camera.main.ScreenPointToRay(touch.position);
						RaycastHit hit = new RaycastHit();
						if(Physics.Raycast(ray, out hit,100) ){
							StartCoroutine(EarthAttack(hit.point));
							Vector3 newDir = (hit.point - playerController.gameObject.transform.position).normalized;
							newDir.y =0;
							playerController.SetAttackDirection(newDir);
							i = 1000;
							break;
						}
					}
				}
			}
		}
	}

    public virtual IEnumerator EarthAttack(Vector3 point){
		inUse = true;
		if(GameManager.multiplayer)Network.Instantiate(Resources.Load("Powers/EarthAttack"),point, gameObject.transform.rotation,0);
		else Instantiate(Resources.Load("Powers/EarthAttack"),point, gameObject.transform.rotation);
		animation.CrossFadeQueued("telekinesis_lift",0.1f,QueueMode.PlayNow);
		yield return new WaitForSeconds(0.25f);		
		inUse = false;
    }

	override public void NoAttack(){
	}

	override public void CleanUp () { 
		RemoveAttack ();
		if(AttackSound)Destroy(AttackSound);
	}
	
	override public void RemoveAttack (){
	}
}
