using UnityEngine;

/// <summary>
/// The multiplayer scenes, which the engine would load from its scene files: the lobby's "Server" object and a world
/// with the objects the multiplayer scripts look up. The three worlds share one layout.
/// </summary>
public static class MultiplayerScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("MultiplayerLobby", Lobby);
		EngineHost.RegisterScene("EmptyScene", () => {});
		EngineHost.RegisterScene("MultiplayerConstruction", World);
		EngineHost.RegisterScene("MultiplayerLava", World);
		EngineHost.RegisterScene("MultiplayerCave", World);
	}

	// The connection menu and the world picker; the picker keeps the object across loads.
	public static void Lobby()
	{
		GameObject server = new GameObject("Server");
		server.AddComponent<NetworkView>();
		server.AddComponent<UDPConnectionGUI>();
		server.AddComponent<NetworkLevelLoad>();
	}

	public static void World()
	{
		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 14, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<MultiplayerCamera>();

		GameObject manager = new GameObject("MultiplayerLevelManager");
		manager.AddComponent<NetworkView>();
		MultiplayerLevelManager levels = manager.AddComponent<MultiplayerLevelManager>();
		levels.label = manager.AddComponent<GUIText>();
		levels.PrimaryOrb = (GameObject)Resources.Load("Network/PrimaryOrb");
		levels.DefenseOrb = (GameObject)Resources.Load("Network/DefenseOrb");
		levels.SpecialOrb = (GameObject)Resources.Load("Network/SpecialOrb");

		GameObject spawners = new GameObject("ZombieSpawners");
		foreach (float x in new[] { -20f, 20f })
		{
			GameObject spawner = new GameObject("ZombieSpawner");
			spawner.transform.parent = spawners.transform;
			spawner.transform.position = new Vector3(x, 1, 25);
			ZombieSpawer spawn = spawner.AddComponent<ZombieSpawer>();
			spawn.Zombie = (GameObject)Resources.Load("Network/NetworkZombie");
			spawn.MultiplayerManager = levels;
		}

		GameObject orbs = new GameObject("PowerOrbPositions");
		foreach (float x in new[] { -10f, 10f })
		{
			GameObject orb = new GameObject("PowerOrbPosition");
			orb.transform.parent = orbs.transform;
			orb.transform.position = new Vector3(x, 1, 10);
		}

		GameObject start = new GameObject("PlayerStart");
		start.transform.position = new Vector3(0, 1, 0);
		start.AddComponent<Instantiate>().Player = ((GameObject)Resources.Load("Network/NetworkPlayer")).transform;
	}
}
