/*
 * Runs the main menu. On start it creates the shared objects if needed and plays the intro or the
 * start-to-main transition. Each frame, touches and clicks are raycast and the object hit receives
 * Press. Button handlers play animation clips, and the story and multiplayer handlers then load a
 * scene through LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController: MonoBehaviour {
	public GameObject PlayerDataPrefab;
	public GameObject TitleObject;
	
	public bool loadingLevel = false;
	
	public bool storyPressed = false;
	public bool multiPressed = false;
	
	public void  Awake (){
	}
	
	// Use this for initialization.
	public void  Start (){
		ActuallyStart();
	}
	public void ActuallyStart () {
		GameObject playerData;
		
		playerData = GameObject.FindGameObjectWithTag("PlayerData");
		
		// A PlayerData or Powers object is created only when no object carries its tag, so
		// entering this scene again makes no duplicates.
		if(playerData == null){
			Instantiate(Resources.Load("PlayerData"), new Vector3(0,0,0), Quaternion.identity);			
		}
		
		playerData = GameObject.FindGameObjectWithTag("Powers");
		
		if(playerData == null)
		{
			Instantiate(Resources.Load("Powers/PowersObject"), new Vector3(0,0,0), Quaternion.identity);			
		}
		// While the static flag is false, the full intro plays and the flag is set; after that the
		// title is destroyed and the menu jumps to the main-menu transition.
		if(!PlayerData.startedGame){
			
			PlayerData.startedGame = true;
			animation.PlayQueued("menu_intro", QueueMode.PlayNow);	
			
		}
		else{
			Destroy(TitleObject);
			animation.PlayQueued("menu_transition_start_to_main", QueueMode.PlayNow);
		}	
			
		Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f,0.5f,1), Quaternion.identity);	
		
		// WaitForSeconds follows timeScale, so resetting it to 1 keeps the delays below at their
		// stated lengths.
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	public void  Update (){
		
		if(loadingLevel)
			return;
		
		int touchCount = Input.touchCount;
		Touch t = new Touch();
		if (touchCount > 0)
		{
			// Only the first touch whose ray hits a collider within 10000 units sends Press,
			// because the loop breaks after it.
			for(int w = 0; w < touchCount; w++)
			{
				t = Input.GetTouch(w);
				Ray ray = Camera.main.ScreenPointToRay(t.position);
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(ray, out hit, 10000)) 
				{
					GameObject hitObject = hit.transform.gameObject;
					hitObject.SendMessage("Press");
					break;
				}
			}
		}
		
		checkMouseInput();
	}
	
	public void checkMouseInput(){
		// Mouse clicks press objects the same way, so a touch and a click in one frame can both
		// send Press.
		if(Input.GetButtonDown("Fire1")) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(ray, out hit, 10000)) 
			{
				GameObject hitObject = hit.transform.gameObject;
				hitObject.SendMessage("Press");
			}
		}
	}
	
	public void StartButtonPressed(){ 
		animation.PlayQueued("menu_transition_start_to_main", QueueMode.PlayNow);
		Destroy(TitleObject);
	}
	
	public IEnumerator StoryButtonPressed() {
		// The flag lets only the first press start the transition; LevelSelect loads after the
		// 1.15 s wait.
		if(!storyPressed)
		{	
			storyPressed = true;
			animation.PlayQueued("menu_transition_main_to_single", QueueMode.PlayNow);
			
			yield return new WaitForSeconds(1.150f);
			StartCoroutine(LoadLevel("LevelSelect"));
		}
		
		}
	public IEnumerator MultiplayerButtonPressed() {
		
		// A locked multiplayer press opens the other menu instead; once unlocked, one press
		// transitions and loads MultiplayerLobby after 3.05 s.
		if(PlayerData.multiplayerUnlocked)
		{
			if(!multiPressed)
			{
			multiPressed = true;
			animation.PlayQueued("menu_transition_main_to_multiplayer", QueueMode.PlayNow);
			
			yield return new WaitForSeconds(3.050f);
			StartCoroutine(LoadLevel("MultiplayerLobby"));
			}
		}
		else
		{
			OtherButtonPressed();
		}
		}
	
	public void OptionsButtonPressed(){
		
		animation.PlayQueued("menu_transition_main_to_options", QueueMode.PlayNow);
		
	}
	
	public void OtherButtonPressed() {
		animation.PlayQueued("menu_transition_main_to_other", QueueMode.PlayNow);
	}
	
	public void GameCenterButtonPressed() {
		Social.ShowLeaderboardUI();
	}
	
	public void OptionsBackButtonPressed(){
		animation.PlayQueued("menu_return_from_options", QueueMode.PlayNow);		
	}
	
	public void StoreBackButtonPressed(){
		animation.PlayQueued("menu_return_from_options", QueueMode.PlayNow);
	}
	
	/// <summary>
	/// Shows the closing loading screen, waits two seconds, loads the scene, then destroys this
	/// menu.
	/// </summary>
	public IEnumerator LoadLevel(string levelName)
	{			
		Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(0.5f,0.5f,1), Quaternion.identity);	

		yield return new WaitForSeconds(2);
		Application.LoadLevel(levelName);
		Destroy(this.gameObject);
	}
}
