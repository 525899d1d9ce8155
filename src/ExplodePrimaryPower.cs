/*
 * Fires the explode power at a touched point. Attack raycasts from the first touch inside a fixed
 * screen rectangle, spawns the explosion at the hit through EarthAttack, and turns the player
 * toward it. inUse stays set for 0.25 seconds after each shot, which blocks further shots in that
 * window.
 */
using UnityEngine;
using System.Collections;

public class ExplodePrimaryPower : BasePrimaryPower {
	public 	PlayerControl playerController;
	private GameObject AttackSound;
	private GameObject attack;
	
	public int touchCount;
	public Touch touch;
	override public void Start(){
		
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null) playerController = player.GetComponent(typeof(PlayerControl)) as PlayerControl;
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
					// The rectangle covers screen x 150 to 850 and y 150 to 750; for example, a
					// touch at (900, 300) is skipped.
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
        // The networked spawn uses group 1, while the other powers here use group 0.
        if(GameManager.multiplayer)attack = Network.Instantiate(Resources.Load("Powers/ExplodeAttack"),point, gameObject.transform.rotation,1) as GameObject;
		else attack = Instantiate(Resources.Load("Powers/ExplodeAttack"),point, gameObject.transform.rotation) as GameObject; 
		animation.CrossFadeQueued("attack_burst",0.1f,QueueMode.PlayNow);
		yield return new WaitForSeconds(0.25f);		
		inUse = false;
    }

	override public void NoAttack(){
	}

	override public void CleanUp () { 
		if(AttackSound)Destroy(AttackSound);
	}
	
	override public void RemoveAttack (){
	}
}
