using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(NetworkView))]
public class NetworkLevelLoad : MonoBehaviour {
	
	private int lastLevelPrefix = 0;
	public bool levelLoaded = false;
	
	public float scale;
	public Texture constructionWorldTexture;
	public Texture lavaWorldTexture;
	public Texture cavernWorldTexture;
	public Texture background;
	public GUISkin customSkin;
	/*
		Note that we assign network group = 1 in Awake().
	*/
	public void Awake () {
		// Keeps this loader alive across Application.LoadLevel, so the LoadLevel coroutine can
		// resume after the scene swap.
		DontDestroyOnLoad(this);
		
		// Buffered LoadLevel calls from this view go into group 1, which StartGame clears before
		// sending a new one.
		networkView.group = 1;
		levelLoaded = false;
		Application.LoadLevel("EmptyScene");
	}

	public void OnGUI () {
	
		scale = 1;
		// Halves the menu layout on narrow screens; for example, the third button at x=550 is
		// drawn at 275.
		if(Screen.width <= 480)
			scale = .5f;
		
		GUI.skin = customSkin;
		// Level choice shows only while connected and before any level has been loaded.
		if (Network.peerType != NetworkPeerType.Disconnected && !levelLoaded) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
			
			Vector2 pos = new Vector2(150,200);
			Vector2 size = new Vector2(200, 200);
			
			if (GUI.Button (new Rect(pos.x * scale, pos.y * scale, size.x * scale, size.y * scale), constructionWorldTexture)) {
				StartGame("construction");
			}
			
			pos.x += 200;
			
			if (GUI.Button (new Rect(pos.x * scale, pos.y * scale, size.x * scale, size.y * scale), lavaWorldTexture)) {
				StartGame("lava");
			}
			
			pos.x += 200;
			if (GUI.Button (new Rect(pos.x * scale, pos.y * scale, size.x * scale, size.y * scale), cavernWorldTexture)) {
				StartGame("cavern");
			}
		}
	}
	
	public void StartGame (string levelName) {
		// Drops buffered RPCs from earlier rounds, so late joiners replay only the newest
		// LoadLevel.
		Network.RemoveRPCsInGroup(0);
		Network.RemoveRPCsInGroup(1);
		Network.RemoveRPCsInGroup(2);
		Network.RemoveRPCsInGroup(3);
		
		//Load the level across the network!
		networkView.RPC("LoadLevel", RPCMode.AllBuffered, levelName, lastLevelPrefix + 1);
	}
	
	[RPC]
	public IEnumerator LoadLevel (string level, int levelPrefix) {
		// Set before the yield so the level menu disappears on this frame.
		levelLoaded = true;
		
		Debug.Log("Loading level " + level + " with prefix " + levelPrefix);
		
		// Each load raises the prefix by one, so view IDs from the previous scene never match the
		// new one.
		lastLevelPrefix = levelPrefix;
		
		// There is no reason to send any more data over the network on the default channel, because we are about to load the level, thus all those objects will get deleted anyway
		Network.SetSendingEnabled(0, false);	
		
		// We need to stop receiving because first the level must be loaded first.
		// Once the level is loaded, rpc's and other state update attached to objects in the level are allowed to fire
		Network.isMessageQueueRunning = false;
		
		// All network views loaded from a level will get a prefix into their NetworkViewID.
		// This will prevent old updates from clients leaking into a newly created scene.
		Network.SetLevelPrefix(levelPrefix);
		
		// An unrecognised name loads nothing, but networking is still re-enabled and the current
		// scene is notified.
		if(level == "construction")
			Application.LoadLevel("MultiplayerConstruction");
		else if(level == "lava")
			Application.LoadLevel("MultiplayerLava");
		else if(level == "cavern")
			Application.LoadLevel("MultiplayerCave");
		
		// Waits one frame for the new scene to finish loading before messages are processed again.
		yield return null;
		
		//Allow receiving data again
		Network.isMessageQueueRunning = true;
		
		// Allow sending data again
		Network.SetSendingEnabled(0, true);	
		
		foreach(Transform go in FindObjectsOfType(typeof(Transform))) 
			go.SendMessage("OnNetworkLoadedLevel", SendMessageOptions.DontRequireReceiver);
	}
	
	
	
	public void ResetLoader () {
		levelLoaded = false;
	}
	
	public void OnDisconnectedFromServer () {
		Application.LoadLevel("EmptyScene");
		levelLoaded = false;
	}
}
