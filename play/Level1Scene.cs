using UnityEngine;

/// <summary>
/// The Level1 scene, which the engine would load from its scene file: the objects the Level 1 scripts look up.
/// </summary>
public static class Level1Scene
{
	public static void Build()
	{
		GameObject ground = new GameObject("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 200);
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 600);

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 10, -14);
		camera.AddComponent<Camera>();
		camera.AddComponent<LookAtPlayer>();

		Object.Instantiate(Resources.Load("PlayerPrefab"), new Vector3(0, 1, 0), Quaternion.identity);
		Object.Instantiate(Resources.Load("Controls"), Vector3.zero, Quaternion.identity);
		Object.Instantiate(Resources.Load("Level1/LevelOneObjects"), Vector3.zero, Quaternion.identity);

		GameObject manager = new GameObject("LevelManager");
		manager.tag = "LevelManager";
		manager.AddComponent<Level1Manager>();
		manager.AddComponent<Level1Setup>();
		manager.AddComponent<GameManager>();
	}
}
