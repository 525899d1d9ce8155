/*
 * Wrecking ball that hangs still until the player comes within swingRange, then swings back and
 * forth about a z angle of 0 and never stops.
 */
using UnityEngine;

public class WreakingballController : MonoBehaviour {
	
	public float speed;
	public float angleVelo;
	public float curAngle;
	public GameObject player;
	public bool swinging;
	public float swingRange;
	
	public WreakingballController(){
		speed = 5;
		curAngle = 90;
		swingRange = 80;
	}
	
	public void Start () {
		speed *= 30;
		var rotation = transform.localRotation;
		var euler = rotation.eulerAngles;
		euler.z = curAngle;
		rotation.eulerAngles = euler;
		transform.localRotation = rotation;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	public void Update () {
		if (!swinging){
			if (Vector3.Distance (player.transform.position, transform.position) < swingRange){
				swinging = true;
			}
			return;
		}
		
		// Velocity is pushed back toward angle 0, like a pendulum; speed 5 becomes 150 in Start,
		// giving 150 degrees per second squared.
		if (curAngle < 0){
			angleVelo += speed * Time.deltaTime;
		}else{
			angleVelo -= speed * Time.deltaTime;			
		}
		
		curAngle += angleVelo * Time.deltaTime;
		
		var rotation = transform.localRotation;
		var euler = rotation.eulerAngles;
		euler.z = curAngle;
		rotation.eulerAngles = euler;
		transform.localRotation = rotation;
	}	
}
