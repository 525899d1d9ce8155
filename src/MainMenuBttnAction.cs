/*
 * When no MainMenu object exists, shows the loading screen and loads LevelSelect; otherwise sends
 * StoreBackButtonPressed to the MainMenu.
 */
using UnityEngine;

public class MainMenuBttnAction : ButtonAction
{
	public override void OnAction()
	{
		GameObject mainMenu = GameObject.Find("MainMenu");
		
		if(mainMenu == null){
			Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f,0.5f,1), Quaternion.identity);	
		
			Application.LoadLevel("LevelSelect");
			Destroy(this.gameObject);
		}
		else
		{
			mainMenu.SendMessage("StoreBackButtonPressed");
		}
	}
}
