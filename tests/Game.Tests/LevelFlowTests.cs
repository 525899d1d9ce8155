using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelFlowTests
{
	// Issue 2's first job: Level1Manager pauses and resumes the game, and a RespawnPlayer call made
	// through a BaseLevelManager reference runs Level 1's own, rebuilding the level objects and
	// dropping the area spawners behind the player.
	[Fact]
	public void Level1ManagerPausesResumesAndRespawnsThroughTheBaseClass()
	{
		GameObject player = TestGame.Level1();
		BaseLevelManager manager = (BaseLevelManager)GameObject.FindGameObjectWithTag("LevelManager").GetComponent(typeof(BaseLevelManager));
		GameObject controls = GameObject.FindGameObjectWithTag("Controls");

		manager.Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.one * 100, controls.transform.position);
		manager.Resume();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Vector3.zero, controls.transform.position);

		GameObject oldObjects = GameObject.FindGameObjectWithTag("LevelObjects");
		player.transform.position = new Vector3(0, 1, 90);
		manager.RespawnPlayer();
		EngineHost.Step(0.02f);
		Assert.True(oldObjects == null);
		Assert.NotNull(GameObject.FindGameObjectWithTag("LevelObjects"));
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
		Assert.Single(spawners);
		Assert.True(spawners[0].transform.position.z > 90);
	}

	// Level n as play/ builds Level 1, with level n's objects and manager in place of Level 1's (Level 1's tutorial
	// triggers, chokepoint, checkpoint and boss trigger stay, and no test of those levels reaches them); steps `seconds`.
	static GameObject LoadLevel(int level, float seconds, int progress = 1)
	{
		if (level == 1)
			return TestGame.Level1(seconds, progress);
		TestGame.Fresh();
		PlayerPrefs.SetInt("progress", progress);
		EngineHost.RegisterScene("Level" + level, () =>
		{
			Level1Scene.Build();
			Object.DestroyImmediate(GameObject.FindGameObjectWithTag("LevelObjects"));
			Object.DestroyImmediate(GameObject.FindGameObjectWithTag("LevelManager"));
			Object.Instantiate(Resources.Load("Level" + level + "/Level" + level + "Objects"), Vector3.zero, Quaternion.identity);
			GameObject manager = new GameObject("LevelManager");
			manager.tag = "LevelManager";
			manager.AddComponent(typeof(BaseLevelManager).Assembly.GetType("Level" + level + "Manager"));
		});
		Application.LoadLevel("Level" + level);
		EngineHost.Run(seconds);
		return GameObject.FindGameObjectWithTag("Player");
	}

	// A finger down on the named GUITexture and up again; buttons act on the frame after the lift.
	static void Tap(string name)
	{
		EngineHost.SetTouches(Program.PadPoint(name, Vector2.zero));
		EngineHost.Step(0.02f);
		EngineHost.SetTouches();
		EngineHost.Step(0.02f);
		EngineHost.Step(0.02f);
	}


	static GameObject Trigger(Type script, Vector3 at)
	{
		GameObject trigger = new GameObject(script.Name);
		trigger.transform.position = at;
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent(script);
		return trigger;
	}

	// Issue 7, level start: each manager resets the score for its level under the loading screen; levels 2-7
	// then pause with the power menu open; the tutorial stays on only while progress is 1.
	[Theory]
	[InlineData(1, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 1)]
	[InlineData(3, 1)]
	[InlineData(4, 1)]
	[InlineData(5, 1)]
	[InlineData(6, 1)]
	[InlineData(7, 1)]
	public void LevelManagerStartsItsLevel(int level, int progress)
	{
		ScoreManager.currentScore = 900;
		GameObject player = LoadLevel(level, 0.04f, progress);
		Assert.Equal(level, ScoreManager.currentLevel);
		Assert.Equal(0, ScoreManager.currentScore);
		Assert.NotNull(GameObject.Find("LoadingScreenStart(Clone)"));

		EngineHost.Run(3.1f);
		Assert.Null(GameObject.Find("LoadingScreenStart(Clone)"));
		Assert.Equal(level > 1, BaseLevelManager.paused);
		Assert.Equal(level > 1 ? 0f : 1f, Time.timeScale);
		Assert.Equal(level > 1, GameObject.Find("PowerMenu(Clone)") != null);
		Assert.Equal(progress == 1, ((PlayerStats)player.GetComponent(typeof(PlayerStats))).tutorialMode);
		TestGame.NoExceptions();
	}

	// Issue 7, spawning: Level1Setup's initial spawn makes the grunt its marker names, and an InGameSpawner (placed
	// by an InitialSpawner) makes grunts below its beam top, in its own group.
	[Fact]
	public void SpawnersCreateTheEnemiesTheyName()
	{
		TestGame.Level1(0.1f);
		Assert.Null(GameObject.Find("GruntSpawn"));
		Assert.True(Vector3.Distance(new Vector3(0, 0, 15), GameObject.Find("Grunt(Clone)").transform.position) < 0.5f);

		GameObject group = GameObject.FindGameObjectWithTag("LevelObjects");
		GameObject marker = new GameObject("SpawnerSpawn");
		marker.transform.position = new Vector3(0, 0, 100);
		marker.transform.parent = group.transform;
		marker.AddComponent<InitialSpawner>().type = spawnType.spawner;
		marker.SendMessage("Spawn");
		GameObject spawner = GameObject.Find("InGameSpawner(Clone)");
		spawner.transform.parent = group.transform;
		int before = GameObject.FindGameObjectsWithTag("Enemy").Length;
		EngineHost.Run(1.3f);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(before + 1, enemies.Length);
		Assert.Contains(enemies, e => e.transform.parent == group.transform && Vector3.Distance(e.transform.position, new Vector3(0, 2, 100)) < 0.5f);
		TestGame.NoExceptions();
	}

	// Issue 18: a player walking up to an area spawner meets the grunt hidden under it, which runs at it and punches it.
	[Fact]
	public void AreaSpawnerShowsItsGruntToAPlayerWalkingUpAndTheGruntAttacks()
	{
		GameObject player = EnemyTests.Level();
		Assert.Null(GameObject.Find("Grunt1"));
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
		EngineHost.Run(1.5f);
		EngineHost.SetTouch(0, null);
		GameObject grunt = GameObject.Find("Grunt1");
		Assert.Equal("Enemy", grunt.tag);
		Assert.False(GameObject.Find("AreaSpawner1").renderer.enabled);
		EngineHost.Run(3f);
		Assert.True(EnemyTests.Stats(player).health < 100);
		Assert.Equal("grunt_attack_melee", grunt.animation.Internal_Current);
		TestGame.NoErrors();
	}

	// Issue 18: an InGameSpawner of each level's own type makes a live enemy of that name.
	[Theory]
	[InlineData(spawnType.cityGrunt, "CityGrunt(Clone)")]
	[InlineData(spawnType.cityElite, "CityElite(Clone)")]
	[InlineData(spawnType.labElite, "LabElite(Clone)")]
	public void InGameSpawnerMakesItsLevelsEnemy(spawnType type, string made)
	{
		EnemyTests.Level();
		GameObject spawner = (GameObject)Object.Instantiate(Resources.Load("InGameSpawner"), new Vector3(0, 0, 60), Quaternion.identity);
		spawner.GetComponent<InGameSpawner>().type = type;
		EngineHost.Run(1.5f);
		GameObject enemy = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal(made, enemy.name);
		Assert.Equal(100f, enemy.GetComponent<EnemyStats>().health);
		TestGame.NoErrors();
	}

	// An InitialSpawner makes what its type names and always removes its marker, also for a type it has no case for.
	[Theory]
	[InlineData(spawnType.elite, "ElitePrefab(Clone)")]
	[InlineData(spawnType.turret, "Turret(Clone)")]
	[InlineData(spawnType.cityGrunt, null)]
	public void InitialSpawnerMakesWhatItsTypeNames(spawnType type, string made)
	{
		TestGame.Level1(0.1f);
		GameObject marker = new GameObject("Marker");
		marker.transform.position = new Vector3(0, 0, 50);
		marker.AddComponent<InitialSpawner>().type = type;
		Func<int> clones = () => Array.FindAll(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.EndsWith("(Clone)")).Length;
		int before = clones();
		marker.SendMessage("Spawn");
		Assert.Equal(before + (made == null ? 0 : 1), clones());
		if (made != null)
			Assert.Equal(marker.transform.position, GameObject.Find(made).transform.position);
		EngineHost.Step(0.02f);
		Assert.Null(GameObject.Find("Marker"));
	}

	// An InGameSpawner holds off while the player is nearer than minSpawnDistance or six enemies are around it.
	[Fact]
	public void InGameSpawnerWaitsForRoomAndDistance()
	{
		GameObject player = TestGame.Level1(0.1f);
		Object.Destroy(GameObject.Find("Grunt(Clone)"));
		Object.Destroy(GameObject.FindGameObjectWithTag("LevelObjects"));	// an area spawner's grunt would join the crowd
		Object.Instantiate(Resources.Load("InGameSpawner"), new Vector3(0, 0, 100), Quaternion.identity);
		GameObject[] crowd = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			crowd[i] = new GameObject("Crowd");
			crowd[i].tag = "Enemy";
			crowd[i].transform.position = new Vector3(i * 5, 0, 120);
		}
		EngineHost.Run(2f);
		Assert.Null(GameObject.Find("Grunt(Clone)"));

		Object.Destroy(crowd[0]);
		player.transform.position = new Vector3(0, 1, 70);
		EngineHost.Run(6f);
		Assert.Null(GameObject.Find("Grunt(Clone)"));
		player.transform.position = new Vector3(0, 1, 50);
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.Find("Grunt(Clone)"));
	}

	// Issue 7, checkpoints: the player entering one moves its respawn point there and shows the checkpoint popup,
	// which fades in and out and goes; another body entering does nothing.
	[Fact]
	public void CheckPointMovesThePlayersRespawnPointAndShowsItsPopup()
	{
		GameObject player = TestGame.Level1(0.2f);
		Vector3 at = GameObject.Find("CheckPoint").transform.position;
		GameObject other = new GameObject("Other");
		other.transform.position = at;
		other.AddComponent<CharacterController>();
		EngineHost.Step(0.02f);
		Assert.NotNull(GameObject.Find("CheckPoint"));

		player.transform.position = at;
		EngineHost.Step(0.02f);
		Assert.Null(GameObject.Find("CheckPoint"));
		Assert.Equal(at, ((PlayerStats)player.GetComponent(typeof(PlayerStats))).initalPos);
		Assert.NotNull(GameObject.Find("CheckPointPopup(Clone)"));
		EngineHost.Run(4.1f);
		Assert.Null(GameObject.Find("CheckPointPopup(Clone)"));
		TestGame.NoExceptions();
	}

	// Issue 7, death and respawn: hits take health, a hit leaving exactly 0 does not kill, the next does (popup,
	// "Die", die clip); four seconds later the player is back at full health at the last checkpoint and Level 1's
	// RespawnPlayer has rebuilt its objects, dropping the spawner behind it.
	[Fact]
	public void PlayerDiesAndRespawnsAtTheLastCheckPointFourSecondsLater()
	{
		GameObject player = TestGame.Level1(0.2f);
		Object.Destroy(GameObject.Find("Grunt(Clone)"));
		PlayerStats stats = (PlayerStats)player.GetComponent(typeof(PlayerStats));
		GameObject checkPoint = new GameObject("CheckPoint");
		checkPoint.transform.position = new Vector3(0, 1, 70);
		stats.CheckPointReached(checkPoint.transform);
		GameObject oldObjects = GameObject.FindGameObjectWithTag("LevelObjects");

		stats.GotHit(60);
		stats.GotHit(40);
		Assert.Equal(0f, stats.health);
		Assert.False(stats.dead);
		Assert.StartsWith("get_hit", player.animation.Internal_Current);
		stats.GotHit(1);
		Assert.True(stats.dead);
		Assert.Equal("die", player.animation.Internal_Current);
		Assert.NotNull(GameObject.Find("YouDiedPopup(Clone)"));

		EngineHost.Run(3.9f);
		Assert.True(stats.dead);
		EngineHost.Run(0.2f);
		Assert.False(stats.dead);
		Assert.Equal(100f, stats.health);
		Assert.Equal(70f, player.transform.position.z, 2);
		Assert.True(oldObjects == null);
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
		Assert.Single(spawners);
		Assert.Equal(120f, spawners[0].transform.position.z);
		TestGame.NoExceptions();
	}

	// Each level's own RespawnPlayer rebuilds that level's objects and drops the spawners behind the player.
	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	public void LevelManagerRespawnRebuildsItsOwnObjects(int level)
	{
		GameObject player = LoadLevel(level, 0.1f);
		GameObject oldObjects = GameObject.FindGameObjectWithTag("LevelObjects");
		player.transform.position = new Vector3(0, 1, 90);
		((BaseLevelManager)GameObject.FindGameObjectWithTag("LevelManager").GetComponent(typeof(BaseLevelManager))).RespawnPlayer();
		EngineHost.Step(0.02f);
		Assert.True(oldObjects == null);
		Assert.NotNull(GameObject.Find("Level" + level + "Objects(Clone)"));
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("AreaSpawner");
		Assert.Single(spawners);
		Assert.Equal(120f, spawners[0].transform.position.z);
		TestGame.NoExceptions();
	}

	// Falling below y = -10 kills at once.
	[Fact]
	public void FallingBelowMinusTenKills()
	{
		GameObject player = TestGame.Level1(0.2f);
		PlayerStats stats = (PlayerStats)player.GetComponent(typeof(PlayerStats));
		player.transform.position = new Vector3(0, -10.5f, 0);
		EngineHost.Step(0.02f);
		Assert.True(stats.dead);
		Assert.Equal(-1f, stats.health);
	}

	// Issue 7, boss triggers: only the player sets one off; the boss triggers load their scene three seconds later
	// under the closing loading screen, the cutscene trigger loads Level 1 at once (Level 1's own boss trigger is
	// reached in Level1PlaysThroughItsTutorialsChokePointAndCheckPointIntoTheBossTrigger).
	[Theory]
	[InlineData(typeof(Boss2Trigger), "Boss2")]
	[InlineData(typeof(Boss3Trigger), "Boss3")]
	[InlineData(typeof(Boss4Trigger), "Boss4")]
	[InlineData(typeof(Boss5Trigger), "Boss5")]
	[InlineData(typeof(Boss6Trigger), "Boss6")]
	[InlineData(typeof(Boss7Trigger), "Boss7")]
	[InlineData(typeof(Boss1CutsceneTrigger), "Level1")]
	public void BossTriggerLoadsItsScene(Type trigger, string scene)
	{
		TestGame.Fresh();
		Trigger(trigger, Vector3.zero);
		new GameObject("Other").AddComponent<CharacterController>();
		EngineHost.Step(0.02f);
		Assert.Null(GameObject.Find("LoadingScreenEnd(Clone)"));

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		EngineHost.Step(0.02f);
		bool waits = trigger != typeof(Boss1CutsceneTrigger);
		Assert.Equal(waits, GameObject.Find("LoadingScreenEnd(Clone)") != null);
		EngineHost.Run(2.9f);
		Assert.Equal(waits ? "" : scene, Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal(scene, Application.loadedLevelName);
		TestGame.NoExceptions();
	}

	// Issue 7, pause and power menu: the pause button pauses the level and opens the power menu, an owned power's
	// button chooses it through PowersObject, and the continue button gives it to the player and resumes.
	[Fact]
	public void PauseButtonOpensThePowerMenuAndContinueResumesWithTheChosenPower()
	{
		GameObject player = TestGame.Level1(0.2f);
		PlayerPrefs.SetInt("power4", 1);
		Tap("PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("PowerMenu(Clone)"));

		Tap("Primary_laser");
		Assert.Equal(primaryPowers.laser, ((PowersObject)GameObject.FindGameObjectWithTag("Powers").GetComponent(typeof(PowersObject))).primary);
		Tap("ContinueButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("PowerMenu(Clone)"));
		EngineHost.Run(0.1f);
		Assert.NotNull(player.GetComponent(typeof(LaserPrimaryPower)));
		Assert.Null(player.GetComponent(typeof(ElectricPrimaryPower)));
		TestGame.NoExceptions();
	}

	// A power button chooses its power only when it is owned (after a purchase refreshes the menu); powers 20 and
	// up, counted charges, can be chosen with none.
	[Theory]
	[InlineData("Primary_fire", "power6", typeof(FirePrimaryPower))]
	[InlineData("Defensive_vortex", "powerPack", typeof(VortexDefensivePower))]
	[InlineData("Special_barrier", "powerPack", typeof(BarrierSpecialPower))]
	[InlineData("Special_SteelRain", null, typeof(SteelRainSpecialPower))]
	public void PowerButtonChoosesOnlyAnOwnedPower(string button, string key, Type power)
	{
		TestGame.Level1(0.2f);
		GameObject menu = (GameObject)Object.Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		GameObject powers = GameObject.FindGameObjectWithTag("Powers");
		Tap(button);
		Assert.Equal(key == null, powers.GetComponent(power) != null);
		if (key == null)
			return;
		PlayerPrefs.SetInt(key, 1);
		((PowerInfoController)menu.GetComponentInChildren(typeof(PowerInfoController))).RefreshPowerMenu();
		Tap(button);
		Assert.NotNull(powers.GetComponent(power));
	}

	// Walks the player forward with the left pad for `seconds`, pressing the continue button of each tutorial that
	// pauses the level; returns the tutorials shown.
	static string Walk(float seconds)
	{
		string shown = "";
		for (float t = 0; t < seconds; t += 0.02f)
		{
			EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
			EngineHost.Step(0.02f);
			foreach (TutorialObject tutorial in Object.FindObjectsOfType(typeof(TutorialObject)))
			{
				Assert.Equal(0f, Time.timeScale);
				shown += tutorial.type + " ";
				Tap("ContinueButton");
				Assert.Equal(1f, Time.timeScale);
			}
		}
		return shown;
	}

	// Issue 17: play/'s Level 1 on a new game, played through: walking on shows the shoot and pulse tutorials (the
	// pulse one unlocks the pulse and gives back the defense button), the chokepoint holds the player until the
	// pulse opens it, the checkpoint moves the respawn point, the fly tutorial shows, and the boss trigger at the end
	// loads Boss1Entrance under the closing loading screen.
	[Fact]
	public void Level1PlaysThroughItsTutorialsChokePointAndCheckPointIntoTheBossTrigger()
	{
		GameObject player = TestGame.Level1(3.5f, 1);
		Object.DestroyImmediate(GameObject.FindGameObjectWithTag("LevelObjects"));
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) Object.DestroyImmediate(e);
		Assert.Null(GameObject.Find("DefenseButton"));
		Assert.Equal("Shoot Pulse ", Walk(4));
		Assert.Equal(1, PlayerData.checkPower(1));
		Assert.True(player.transform.position.z < 94, "at " + player.transform.position);

		Tap("DefenseButton");
		EngineHost.Run(0.2f);
		Assert.False(GameObject.Find("ChokePoint").collider.enabled);
		Assert.Equal("Fly ", Walk(4));
		Assert.Equal(110f, ((PlayerStats)player.GetComponent(typeof(PlayerStats))).initalPos.z);
		Assert.NotNull(GameObject.Find("LoadingScreenEnd(Clone)"));
		EngineHost.Run(3.1f);
		Assert.Equal("Boss1Entrance", Application.loadedLevelName);
		TestGame.NoExceptions();
	}

	// The move trigger fires after four seconds inside, unlocking the first power, and shows its help only to a
	// player still within 2 of the start; in a replay (tutorial off) a trigger just removes itself.
	[Theory]
	[InlineData(1, 0f, true)]
	[InlineData(1, 3f, false)]
	[InlineData(2, 0f, false)]
	public void MoveTutorialTriggerWaitsFourSecondsAndOnlyHelpsAPlayerAtTheStart(int progress, float moved, bool help)
	{
		GameObject player = TestGame.Level1(0.2f, progress);
		Object.Destroy(GameObject.Find("Grunt(Clone)"));
		player.transform.position += new Vector3(moved, 0, 0);
		EngineHost.Run(3.6f);
		Assert.Equal(progress == 1, GameObject.Find("MoveTutorialTrigger") != null);
		EngineHost.Run(0.4f);
		Assert.Null(GameObject.Find("MoveTutorialTrigger"));
		Assert.Equal(progress == 1 ? 1 : 0, PlayerData.checkPower(0));
		Assert.Equal(help, GameObject.Find("MoveTutorial(Clone)") != null);
	}
}
