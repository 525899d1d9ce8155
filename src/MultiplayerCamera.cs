using UnityEngine;

[System.Serializable]
public class MultiplayerCamera : MonoBehaviour {
	
	public Transform playerTransform;
	
	public Vector3 offsetPos = new Vector3(0,14, 0);
	
	public GameObject player;
	
	public float followSpeed = .15f;
	
	public GameObject target;
	
	public Vector3 targetPosition = new Vector3(0, 25, 0);
	
	public float findCounter = 0;
	
	public PlayerControl playerCtrl;
	
	public void Update () {
		if(playerTransform == null)
		{
			// Retried every frame until found; remote copies are renamed with "Remote", so this
			// finds the local player.
			player = GameObject.Find("NetworkPlayer(Clone)");
			
			if(player != null)
			{
				playerTransform = player.transform;
				playerCtrl = player.GetComponent<PlayerControl>();
			}
		}
		else
		{
			
			// The position we want to look at
			Vector3 lookPos = playerTransform.position;
			// The camera aims 1.8 units above the player's pivot.
			lookPos.y += 1.8f;
			
			// The direction the player is pointing
			Vector3 playerDir = playerTransform.forward;
			// The target is 10 units behind the player plus offsetPos; for example, a player at
			// the origin facing +z gives (0, 14, -10).
			playerDir.Normalize();
			
			//Calculate the position we want to move to
			Vector3 movePos = playerTransform.position + (-playerDir * 10 + offsetPos);
			
			//Make sure we stay above the player (minus the height threshold again)
			movePos.y = Mathf.Max(movePos.y, playerTransform.position.y + 1.8f);
			
			//Finally, lerp the camera to the position we calculated
			transform.position = Vector3.Lerp(transform.position, movePos, Time.deltaTime * followSpeed);
			
			//Only rotate if we are moving (otherwise, we'll get NaN errors)
			if((transform.position - lookPos) != Vector3.zero)
				transform.LookAt(lookPos);
		}
	}
	
	/// <summary>
	/// Leaves target unchanged when no object is tagged Enemy or none is nearer than 100000 units.
	/// </summary>
	public void FindClosestEnemy () {
	    float distance = 100000;
	    
	    GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
	    
	    float curDistance = 0;
	    
	    foreach (GameObject go in enemies) {
	    	curDistance = Vector3.Distance(transform.position, go.transform.position);
	        if (curDistance < distance) {
	            distance = curDistance;
	            target = go;
	        }
	    }
	}
}
