using UnityEngine;

/// <summary>
/// The Level1 scene, which the engine would load from its scene file: the objects the Level 1 scripts look up,
/// and along the way (with the spawners of LevelOneObjects) the tutorial triggers, the chokepoint that the pulse
/// opens, a checkpoint and the boss trigger at the end.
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

		Tutorial(TutorialType.Move, new Vector3(0, 1, 0), 5);
		Tutorial(TutorialType.Shoot, new Vector3(0, 1, 8), 3);
		Tutorial(TutorialType.Pulse, new Vector3(0, 1, 80), 10);
		GameObject choke = Place("ChokePoint", new Vector3(0, 5, 95), new Vector3(200, 10, 2), typeof(Rigidbody), typeof(Animation), typeof(DestroyableObject), typeof(ChokePointController));
		choke.rigidbody.isKinematic = true;
		Trigger(Place("CheckPoint", new Vector3(0, 1, 110), new Vector3(200, 4, 2), typeof(CheckPointController)));
		Tutorial(TutorialType.Fly, new Vector3(0, 1, 150), 5);
		Trigger(Place("Boss1Trigger", new Vector3(0, 1, 200), new Vector3(200, 4, 2), typeof(Boss1Trigger)));
	}

	// A trigger volume, on the Ignore Raycast layer so that aiming and beams pass through it.
	static void Trigger(GameObject go)
	{
		go.collider.isTrigger = true;
		go.layer = 2;
	}

	static void Tutorial(TutorialType type, Vector3 at, float radius)
	{
		GameObject trigger = new GameObject(type + "TutorialTrigger");
		trigger.transform.position = at;
		trigger.AddComponent<SphereCollider>().radius = radius;
		Trigger(trigger);
		trigger.AddComponent<TutorialTrigger>().tutorialType = type;
	}

	static GameObject Place(string name, Vector3 at, Vector3 size, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		go.AddComponent<BoxCollider>().size = size;
		foreach (System.Type t in components)
			go.AddComponent(t);
		return go;
	}
}
