/*
 * Keeps the camera on the far side of the player from the boss. Each frame the target point sits
 * 10 units behind the player on the boss-to-player line, raised by offsetPos, and the camera lerps
 * toward it by followSpeed. It aims 1.8 units above the player: it snaps with LookAt when it is
 * farther than minDistToMove horizontally and eases its forward direction when closer.
 */
using UnityEngine;

[System.Serializable]
public class FreeLookCamera : MonoBehaviour {
	public Vector3 offsetPos = Vector3.zero;
	public GameObject player;
	public float followSpeed = 0.15f;
	public float defaultFollowSpeed = 0.15f;
	public GameObject boss;
	public float minDistToMove = 7;
	
	public virtual void Start() {
		player = GameObject.FindWithTag("Player");
		boss = GameObject.FindWithTag("Boss");
		
		offsetPos = new Vector3(0, 6f, 0);
	}
	
	public virtual void Update() {
		
		Vector3 point = player.transform.position;
		point.y += 1.8f;
		
		Vector3 direction = boss.transform.position - player.transform.position;
		direction.Normalize();
		
		Vector3 resultpos = player.transform.position + (-direction * 10f) + offsetPos;
		// Example: with the boss straight above, the target y would be player y minus 4, and this
		// raises it to player y plus 1.8.
		resultpos.y = Mathf.Max(resultpos.y, player.transform.position.y + 1.8f);
		this.transform.position = Vector3.Lerp(this.transform.position, resultpos, followSpeed);
		
		// Aiming is skipped when the camera sits exactly on the point, where there is no direction
		// to face.
		if ( this.transform.position - point != Vector3.zero )
		{
			if ( Vector2.Distance( new Vector2(this.transform.position.x,this.transform.position.z), new Vector2( point.x, point.z ) ) > minDistToMove )
			{
				this.transform.LookAt(point);
			} else 
			{
				this.transform.forward = Vector3.Lerp(this.transform.forward, (point - this.transform.position).normalized, Time.deltaTime * 2.5f);
			}
		}
	}
	
	public virtual void Main() {
	}
	
}

[System.Serializable]
public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
