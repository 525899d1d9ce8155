/*
 * Sphere trigger that, while tutorial mode is on, counts down as the player stays inside. When the
 * countdown ends, it unlocks powers or enables buttons as its type requires, spawns the matching
 * tutorial prefab and destroys itself. Outside tutorial mode it destroys itself as soon as the
 * player enters. PlayerStats is looked up in Start, so OnTriggerStay relies on Start having run.
 */
using UnityEngine;
[RequireComponent(typeof(SphereCollider))]
[System.Serializable]
public class TutorialTrigger : MonoBehaviour
{
	public TutorialType tutorialType;
	
	public PlayerStats playerStats;
	
	private float counter;
	
	// Use this for initialization
	public virtual void Start ()
	{	
		switch(tutorialType){
		
		case(TutorialType.Shoot):	// No specific tutorial data
			break;
	
		case(TutorialType.Move):
			// Move waits four seconds of stay; every other type keeps counter at zero and fires on
			// the first stay frame.
			counter = 4;
			break;
		
		case(TutorialType.Spawn):	// No specific tutorial data
			break;
		
		case(TutorialType.Pulse):	// No specific tutorial data
			break;			
		
		case(TutorialType.Fly):		// No specific tutorial data
			break;
		}
		
		playerStats = (PlayerStats)GameObject.FindWithTag("Player").GetComponentInChildren(typeof(PlayerStats));

	}
	
	public virtual void OnTriggerStay (Collider other){
		
		if(other.tag=="Player"){
			
			if(playerStats.tutorialMode){
				
				counter -= Time.deltaTime;
			
				if(counter<=0){
				
					FireCutscene();
				
					// Destroy takes effect at the end of the frame, so this collider is still
					// usable after FireCutscene.
					collider.isTrigger=false;
				}
			}
			else{
				// Kills itself if replaying level
				Destroy(gameObject);
			}
		}
	}

	public virtual void FireCutscene (){
		
		switch(tutorialType){
		
		case(TutorialType.Shoot):	// No specific tutorial data
			// The shoot tutorial appears only if the player has not attacked yet.
			if(!((PlayerAttackController)playerStats.gameObject.GetComponentInChildren(typeof(PlayerAttackController))).hasAttacked){
				Instantiate(Resources.Load("Tutorials/ShootTutorial"),new Vector3(0.5f,0.5f, 1f), Quaternion.identity);
			}
		break;
	
		case(TutorialType.Move):	// Distance that they must move
			PlayerData.UnlockPower(0);
			// The move tutorial appears only if the player is still within 2 units of the recorded
			// start position.
			if(Vector3.Distance(playerStats.initalPos, playerStats.gameObject.transform.position) < 2)
				Instantiate(Resources.Load("Tutorials/MoveTutorial"),new Vector3(0.5f,0.5f, 1f), Quaternion.identity);
			break;
		
		case(TutorialType.Spawn):	// No specific tutorial data
			Instantiate(Resources.Load("Tutorials/SpawnTutorial"),new Vector3(0.5f,0.5f, 1f), Quaternion.identity);
			break;
		
		case(TutorialType.Pulse):	// No specific tutorial data
			GameObject.FindWithTag("Player").SendMessage("enableDefenseButton"); 
			
			PlayerData.UnlockPower(1);
			Instantiate(Resources.Load("Tutorials/PulseTutorial"),new Vector3(0.5f,0.5f, 1f), Quaternion.identity);
			break;			
		
		case(TutorialType.Fly):		// No specific tutorial data
			PlayerData.UnlockPower(2);
			GameObject.FindWithTag("Player").SendMessage("enableSpecialButton"); 

			Instantiate(Resources.Load("Tutorials/FlyTutorial"),new Vector3(0.5f,0.5f, 1f), Quaternion.identity);
			break;
		}
		
		Destroy(gameObject);
	}
}
