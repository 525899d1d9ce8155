using System;
using UnityEngine;

/// <summary>
/// The lobby's connection menu, on the object "Server". While disconnected it offers to host a game
/// or to join one; the address and port come from the settings GAME_HOST and GAME_PORT (this
/// machine by default). PlayerAssign reads host to tell the host's player from the others.
/// </summary>
[System.Serializable]
public class UDPConnectionGUI : MonoBehaviour {
	public bool host;
	public string address = "127.0.0.1";
	public int port = 25000;
	public int connections = 4;
	
	public virtual void Awake () {
		string setAddress = Environment.GetEnvironmentVariable("GAME_HOST");
		if (!string.IsNullOrEmpty(setAddress))
			address = setAddress;
		int setPort;
		if (int.TryParse(Environment.GetEnvironmentVariable("GAME_PORT"), out setPort))
			port = setPort;
	}
	
	public virtual void OnGUI () {
		// Once hosting or connected, NetworkLevelLoad shows the world choice instead.
		if (Network.peerType != NetworkPeerType.Disconnected)
			return;
		
		if (GUI.Button(new Rect(10, 10, 200, 50), "Host")) {
			host = Network.InitializeServer(connections, port, false) == NetworkConnectionError.NoError;
		}
		
		if (GUI.Button(new Rect(10, 70, 200, 50), "Join " + address + ":" + port)) {
			host = false;
			Network.Connect(address, port);
		}
	}
}
