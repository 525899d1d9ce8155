using System;
using UnityEngine;
using Xunit;

public class BossTests
{
	static readonly string[] Scene = { null, "Boss1Entrance", "Boss2", "Boss3", "Boss4", "Boss5", "Boss6", "Boss7" };
	static readonly string[] Body = { null, "", "laserman", "bosswave", "bossfire", "bossstretch", "earthwoman", "telekinesisman" };
	static readonly string[] Clip = { null, "tornadoman", "laserman", "wave", "fire", "stretch", "earth", "telekinesis" };
	static readonly Type[] Manager = { null, typeof(Boss1LevelManager), typeof(Boss2LevelManager), typeof(Level3BossManager),
		typeof(Level4BossManager), typeof(Level5BossManager), typeof(Level6BossManager), typeof(Level7BossManager) };
	static readonly Type[] Fighter = { null, typeof(BossFightController), typeof(Boss2FightController), typeof(Boss3FightController),
		typeof(Boss4FightController), typeof(Boss5FightController), typeof(Boss6FightController), typeof(Boss7FightController) };

	// --- The boss scenes (not shipped): the objects their scripts look up. The boss (layer 9, the enemies') stands at
	// z 20 facing the dummy player at z -20; its body's bones carry the triggers that hurt the player: boss 1's charge
	// tornado and boss 2's body run it over (Boss2RunOverController), boss 2's laser end burns it (LaserEndCollider),
	// the fists of bosses 3 and 6 punch it (FistCollider) and boss 5's stretched hands hit it (stretchHandCollider). ---

	static GameObject Obj(string name, float x, float y, float z, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	// The object at `path` below root (made as needed), placed at the given local position.
	static GameObject Part(GameObject root, string path, float x = 0, float y = 0, float z = 0)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform c = t.Find(name);
			if (c == null)
			{
				c = new GameObject(name).transform;
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
			}
			t = c;
		}
		t.localPosition = new Vector3(x, y, z);
		return t.gameObject;
	}

	static T Trigger<T>(GameObject go, float radius) where T : Component
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = radius;
		return go.AddComponent<T>();
	}

	static void Build(int n, bool skipIntro)
	{
		Obj("Ground", 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(300, 1, 300);
		GameObject cam = Obj("Main Camera", 0, 8, -40, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<LookAtObject>();
		Obj("PlayerDummy", 0, 0, -20);

		GameObject boss = Obj("Boss", 0, 0, 20, "Boss");
		boss.transform.rotation = Quaternion.Euler(0, 180, 0);
		boss.layer = 9;
		CharacterController cc = boss.AddComponent<CharacterController>();
		cc.radius = 1.5f;
		cc.height = 5;
		cc.center = new Vector3(0, 2.5f, 0);
		boss.AddComponent<EnemyStats>().maxHealth = 500;
		string b = Body[n] == "" ? "" : Body[n] + "/";
		GameObject body = b == "" ? boss : Part(boss, Body[n]);
		body.AddComponent<Animation>();
		Part(boss, b + "camera_target", 0, 3, 0);
		Part(boss, b + (n == 2 || n == 5 ? "camera_position" : "camera_location"), 0, 5, -10);
		Part(boss, b + "orb_position", 0, 3, 2);
		Part(boss, "shadow");
		if (n == 1)
		{
			Obj("BossTargetA", -30, 0, 30, "BossTarget");
			Obj("BossTargetB", 30, 0, 30, "BossTarget");
		}
		else
		{
			GameObject targets = Obj("BossTargets", 0, 0, 0, "BossTarget");
			Part(targets, "A", -30, 0, 30);
			Part(targets, "B", 30, 0, 30);
			Part(targets, "C", 40, 0, -30);
		}
		switch (n)
		{
			case 1:
				WindWallController wall = Obj("WindWall", 0, -10, 60).AddComponent<WindWallController>();
				wall.downPosition = new Vector3(0, -10, 60);
				wall.upPosition = new Vector3(0, 0, 60);
				GameObject woosh = Obj("UpWoosher", 0, 0, 80);
				woosh.AddComponent<BoxCollider>().isTrigger = true;
				woosh.AddComponent<UpWooshController>();
				boss.AddComponent<BossIntroController>();
				Part(boss, "tornadoman/ribs", 0, 3, 0);
				Trigger<Boss2RunOverController>(Part(boss, "ChargeTornado", 0, 2, 0), 3);
				break;
			case 2:
				GameObject skin = Part(boss, "laserman/laserman");
				skin.AddComponent<Renderer>();
				skin.AddComponent<ScrollingTexture>().textureIndex = 0;
				Part(boss, "laserman/laserman/base/torso_direction/ribs/chest/arm_l/forearm_l/lasersource_l", -1, 3, 1);
				GameObject end = Part(boss, "laserbeam/laser_target");
				end.layer = 2;
				Trigger<LaserEndCollider>(end, 1);
				Trigger<Boss2RunOverController>(Part(boss, "RunOver", 0, 2, 0), 2);
				break;
			case 3:
				Part(boss, "bosswave/girder/waveman_girder", 0, 3, 4);
				Trigger<FistCollider>(Part(boss, "bosswave/waveman/ribs/chest/arm_l/forearm_l/hand_l/fingers1_l/fingers2_l/Fist", -1, 2, 2.5f), 1);
				Trigger<FistCollider>(Part(boss, "bosswave/waveman/ribs/chest/arm_r/forearm_r/hand_r/fingers1_r/fingers2_r/Fist", 1, 2, 2.5f), 1);
				break;
			case 4:
				Part(boss, "bossfire/firewoman", 0, 2.5f, 0).AddComponent<BoxCollider>().size = new Vector3(2, 5, 2);
				Part(boss, "bossfire/firewoman/ribs/chest/arm_r/forearm_r/hand_r/FIRESOURCE_HAND_R", 0, 0, 1.5f);
				break;
			case 5:
				Part(boss, "bossstretch/stretchman/leg_l2");
				Part(boss, "bossstretch/stretchman/leg_r2");
				Trigger<stretchHandCollider>(Part(boss, "bossstretch/stretchman/ribs/chest/arm_l1/arm_l2/arm_l3/arm_l4/hand_l", -1, 2, 9), 1.5f);
				Trigger<stretchHandCollider>(Part(boss, "bossstretch/stretchman/ribs/chest/arm_r1/arm_r2/arm_r3/arm_r4/hand_r", 1, 2, 9), 1.5f);
				break;
			case 6:
				Trigger<FistCollider>(Part(boss, "earthwoman/earthwoman/ribs/chest/arm_l/forearm_l/hand_l/fingers_l", -1, 2, 2.5f), 1);
				break;
			case 7:
				Part(boss, "telekinesisman/telekinesisman", 0, 2.5f, 0).AddComponent<BoxCollider>().size = new Vector3(2, 5, 2);
				Part(boss, "telekinesisman/telekinesisman/ribs");
				Part(boss, "telekinesisman/OBJECT_NODE3", 0, 8, 0);
				break;
		}
		Component manager = Obj("LevelManager", 0, 0, 0, "LevelManager").AddComponent(Manager[n]);
		Manager[n].GetField("skipIntro").SetValue(manager, skipIntro);
	}

	// Loads boss n's scene (registered so RespawnPlayer can reload it) and steps `seconds`.
	internal static GameObject Load(int n, bool skipIntro, float seconds)
	{
		TestGame.Fresh();
		EngineHost.RegisterScene(Scene[n], () => Build(n, skipIntro));
		Application.LoadLevel(Scene[n]);
		EngineHost.Run(seconds);
		return GameObject.FindGameObjectWithTag("Boss");
	}

	static GameObject Player() { return GameObject.FindGameObjectWithTag("Player"); }
	static PlayerStats Stats() { return Player().GetComponent<PlayerStats>(); }

	// Steps until cond holds, for at most `seconds`; returns whether it did.
	static bool Until(Func<bool> cond, float seconds)
	{
		for (float t = 0; t < seconds && !cond(); t += 0.02f) EngineHost.Step(0.02f);
		return cond();
	}

	// Boss n's fight (no intro) against a player too tough to die during a test: each hit still counts.
	static T Fight<T>(int n) where T : Component
	{
		GameObject boss = Load(n, true, 2.2f);
		Stats().maxHealth = 100000;
		Heal();
		return boss.GetComponent<T>();
	}

	static void Heal() { Stats().health = Stats().maxHealth; }
	static bool Hurt() { return Stats().health < Stats().maxHealth; }
	static void Clear(string name) { foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject))) if (go.name == name) UnityEngine.Object.DestroyImmediate(go); }


	// Each manager plays the intro (the boss's intro clip, then its title), then swaps the dummy for the player with
	// controls, the boss HUD and the free-look camera, and hands the boss to its fight controller; over a dead player
	// the boss idles, and the player respawns by reloading the boss scene, which plays the intro again.
	[Theory]
	[InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)] [InlineData(7)]
	public void IntroStartsTheFightAndADeadPlayerRestartsIt(int n)
	{
		GameObject boss = Load(n, false, 2.2f);
		GameObject body = Body[n] == "" ? boss : boss.transform.Find(Body[n]).gameObject;
		Assert.Equal(Clip[n] + "_intro", body.animation.Internal_Current);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		EngineHost.Run(0.5f);
		Assert.NotNull(GameObject.Find(n == 1 ? "BossTitle(Clone)" : "BossTitle" + n + "(Clone)"));

		EngineHost.Run(n == 2 ? 4 : 3);
		Assert.Null(GameObject.Find("PlayerDummy"));
		Assert.True(Off(new Vector2(0, -20), Player()) < 0.01f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Controls"));
		Assert.NotNull(GameObject.Find(n == 1 ? "BossHUD(Clone)" : "BossHUD" + n + "(Clone)"));
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		Assert.Null(cam.GetComponent<LookAtObject>());
		Assert.NotNull(cam.GetComponent<FreeLookCamera>());
		Assert.Equal(60f, cam.camera.fieldOfView);
		Assert.NotNull(boss.GetComponent(Fighter[n]));
		Assert.Null(boss.GetComponent<BossIntroController>());
		TestGame.NoExceptions();

		Stats().GotHit(1000);
		EngineHost.Run(0.1f);
		Assert.Equal(Clip[n] + "_idle", body.animation.Internal_Current);
		EngineHost.Run(4.1f);
		Assert.Equal(Scene[n], Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("PlayerDummy"));
		Assert.Null(GameObject.FindGameObjectWithTag("Boss").GetComponent(Fighter[n]));
	}

	// The boss's death: controls hidden, the player frozen and the camera on the boss; 8 s later the power orb appears
	// at the boss and 3 s after that flies to the player; 4 s on the score, progress and the next power are saved, and
	// 2 s later the next scene loads, where the next level's button and the new power's button show unlocked.
	[Theory]
	[InlineData(1, "tornadoman_defeat", "LevelSelect")] [InlineData(2, "laserman_die", "LevelSelect")]
	[InlineData(3, "wave_die", "LevelSelect")] [InlineData(4, "fire_die", "Cutscene2")]
	[InlineData(5, "stretch_die", "LevelSelect")] [InlineData(6, "earth_die", "LevelSelect")]
	[InlineData(7, "telekinesis_die", "Cutscene3")]
	public void DeathGivesTheOrbScoreProgressAndPowerThenTheNextScene(int n, string dieClip, string next)
	{
		GameObject boss = Load(n, true, 2.5f);
		EngineHost.RegisterScene(next, () => Buttons(n + 1, n + 2));
		ScoreManager.Reset(n);
		boss.GetComponent<EnemyStats>().GotHit(1000);
		EngineHost.Step(0.02f);
		boss.GetComponent<EnemyStats>().GotHit(1000);
		Assert.Equal(Vector3.one * 100, GameObject.FindGameObjectWithTag("Controls").transform.position);
		Assert.True(Stats().noControl);
		GameObject body = Body[n] == "" ? boss : boss.transform.Find(Body[n]).gameObject;
		Assert.Equal(dieClip, body.animation.Internal_Current);
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		Assert.Null(cam.GetComponent<FreeLookCamera>());
		Assert.Equal(body.transform.Find("camera_target").gameObject, cam.GetComponent<LookAtObject>().lookAtObject);

		EngineHost.Run(8);
		GameObject orb = GameObject.Find("PowerOrb(Clone)");
		Assert.Equal(body.transform.Find("orb_position"), orb.transform.parent);
		EngineHost.Run(3);
		Assert.Null(orb.transform.parent);
		Assert.NotNull(orb.GetComponent<OrbController>().mainCam);
		Assert.Equal(orb, cam.GetComponent<LookAtObject>().lookAtObject);
		Assert.Equal(1, PlayerData.progress);
		Transform hand = Player().transform.Find("christian/ribs/chest/arm_l/forearm_l/hand_l");
		float away = Vector3.Distance(orb.transform.position, hand.position);
		EngineHost.Run(4);
		Assert.True(Vector3.Distance(orb.transform.position, hand.position) < away / 2);
		Assert.True(cam.camera.fieldOfView < 20);
		Assert.Equal(1000, ScoreManager.currentScore);
		Assert.Equal(n + 1, PlayerData.progress);
		Assert.Equal(1, PlayerData.checkPower(n + 2));
		Assert.Equal(0, PlayerData.checkPower(n + 3));
		EngineHost.Run(2);
		Assert.Equal(next, Application.loadedLevelName);
		TestGame.NoExceptions();

		EngineHost.Step(0.02f);
		Assert.True(GameObject.Find("Level" + (n + 1)).GetComponent<LevelButtonController>().levelActive);
		Assert.False(GameObject.Find("Level" + (n + 2)).GetComponent<LevelButtonController>().levelActive);
		Assert.False(GameObject.Find("Power" + (n + 2)).GetComponent<PowerBttn>().locked);
		Assert.True(GameObject.Find("Power" + (n + 3)).GetComponent<PowerBttn>().locked);
	}

	// Beating an earlier boss again scores and unlocks its power but never lowers the progress already made.
	[Fact]
	public void ReplayingAnEarlierBossKeepsTheProgress()
	{
		GameObject boss = Load(2, true, 2.5f);
		PlayerData.UpdateProgress(6);
		boss.GetComponent<EnemyStats>().GotHit(1000);
		EngineHost.Run(15.1f);
		Assert.Equal(6, PlayerData.progress);
		Assert.Equal(1, PlayerData.checkPower(4));
	}

	// The next scene's buttons for the given levels and powers (level select's map buttons, the power menu's buttons).
	static void Buttons(params int[] numbers)
	{
		GameObject menu = Obj("PowerMenu", 0, 0, 0);
		foreach (int i in numbers)
		{
			LevelButtonController level = Obj("Level" + i, 0, 0, 0).AddComponent<LevelButtonController>();
			level.levelNumber = i;
			level.renderObj = Part(level.gameObject, "model");
			level.renderObj.AddComponent<Renderer>();
			level.activeMaterial = new Material();
			GameObject power = Part(menu, "Power" + (i + 1));
			power.AddComponent<GUITexture>();
			power.AddComponent<PowerBttn>().powerNumber = i + 1;
		}
	}

	// Boss 1 throws homing tornadoes at a far player, charges inside 25 with its charge tornado running the player
	// over, then retreats to a BossTarget and throws faster.
	[Fact]
	public void Boss1ThrowsTornadoesChargesAndRetreats()
	{
		BossFightController boss = Fight<BossFightController>(1);
		Assert.True(Until(() => GameObject.Find("TornadoAttack(Clone)") != null, 1));
		Assert.True(Until(Hurt, 5));
		Clear("TornadoAttack(Clone)");
		Player().transform.position = new Vector3(0, 0, 0);
		Heal();
		Assert.True(Until(() => boss.state == bossState.charge, 1));
		Assert.True(boss.ChargeTornado.active);
		Assert.True(Until(Hurt, 3));
		Assert.True(Until(() => boss.state == bossState.reset, 11));
		Assert.False(boss.ChargeTornado.active);
		Assert.True(Until(() => boss.state == bossState.runAtPlayer, 5));
		Assert.Equal(1.5f, boss.tornadoFiringSpeed);
		TestGame.NoExceptions();
	}

	// Boss 2 first runs to its next waypoint, then closes in and fires its laser, whose end burns the player; running
	// again switches the laser off.
	[Fact]
	public void Boss2RunsToWaypointsAndLasersThePlayer()
	{
		Boss2FightController boss = Fight<Boss2FightController>(2);
		Assert.Equal(laserBossState.Run, boss.state);
		Assert.Equal(new Vector3(30, 0, 30), boss.desiredRunPosition);
		Assert.True(Until(() => boss.state == laserBossState.Attack, 5));
		Assert.True(Until(() => boss.laserObject.active, 5));
		Assert.NotNull(boss.laserSound);
		Assert.True(Until(Hurt, 3));
		Assert.True(Vector3.Distance(boss.laserTargetTransform.position, Player().transform.position) < 2);
		boss.attackCounter = 0;
		EngineHost.Run(0.04f);
		Assert.Equal(laserBossState.Run, boss.state);
		Assert.False(boss.laserObject.active);
		TestGame.NoExceptions();
	}

	// Boss 3 throws girders at a far player; close in it punches, its wave pulling the player in and its fists
	// hitting; then it jumps to the waypoint farthest away.
	[Fact]
	public void Boss3ThrowsGirdersPunchesAndJumps()
	{
		Boss3FightController boss = Fight<Boss3FightController>(3);
		Assert.True(Until(() => GameObject.Find("BossGirder(Clone)") != null, 2));
		Assert.True(Until(Hurt, 3));
		Clear("BossGirder(Clone)");
		Player().transform.position = new Vector3(0, 0, 13);
		Heal();
		Assert.True(Until(() => boss.punching, 3));
		Assert.True(boss.leftFistCollider.active);
		Assert.True(Until(Hurt, 2));
		Vector2 far = Farthest(boss);
		boss.jumpTime = 0;
		Assert.True(Until(() => boss.state == waveBossState.Run, 1));
		Assert.True(Until(() => boss.state == waveBossState.Attack, 2));
		Assert.True(Off(far, boss.gameObject) < 0.01f);
		TestGame.NoExceptions();
	}

	// Issue 19: boss 3's wave pulls the player in by 200 / its distance (100 m at 2 m); the pull stops at the boss,
	// also once a fist has pushed the player into it.
	[Fact]
	public void Boss3sWavePullLeavesThePlayerAtTheBoss()
	{
		Boss3FightController boss = Fight<Boss3FightController>(3);
		Clear("BossGirder(Clone)");
		Player().transform.position = new Vector3(0, 0, 13);
		for (int punch = 0; punch < 3; punch++)
		{
			Assert.True(Until(() => boss.punching, 3));
			Assert.True(Off(new Vector2(boss.transform.position.x, boss.transform.position.z), Player()) < 3);
			Assert.Equal(0f, Player().transform.position.y, 2);
			Assert.True(Until(() => !boss.punching, 3));
		}
	}

	// Boss 4 throws volleys of four lava balls at a far player; close in it backs off behind its flamethrower, which
	// burns the player; then it escapes to the waypoint farthest away.
	[Fact]
	public void Boss4ThrowsLavaBallsFlamesAndEscapes()
	{
		Boss4FightController boss = Fight<Boss4FightController>(4);
		Assert.True(Until(() => GameObject.FindObjectsOfType(typeof(LavaballController)).Length == 4, 2));
		EngineHost.Step(0.02f);
		Rigidbody ball = GameObject.Find("BossLavaBall(Clone)").rigidbody;
		Assert.True(ball.velocity.z < -40);
		Player().transform.position = ball.transform.position + new Vector3(ball.velocity.x, 0, ball.velocity.z) * 0.1f - Vector3.up * 2;
		Assert.True(Until(Hurt, 0.5f));
		Clear("BossLavaBall(Clone)");
		Player().transform.position = new Vector3(0, 0, 8);
		Heal();
		Assert.True(Until(() => boss.fireAttack != null, 2));
		Assert.True(boss.fireAttackCollider.enemy);
		Clear("BossLavaBall(Clone)");
		Heal();
		Assert.True(Until(Hurt, 2));
		Vector2 far = Farthest(boss);
		boss.jumpTime = 0;
		Assert.True(Until(() => boss.state == lavaBossState.Run, 1));
		Assert.True(boss.fireAttack == null);
		Assert.True(Until(() => boss.state == lavaBossState.Attack, 5));
		Assert.True(Off(far, boss.gameObject) < 5);
		TestGame.NoExceptions();
	}

	// Issue 26: a flamethrower still starting up when boss 4 dies or jumps away is never lit.
	[Theory]
	[InlineData(true)] [InlineData(false)]
	public void Boss4LightsNoFlameOnceItDiedOrJumpedDuringTheStartUp(bool dies)
	{
		Boss4FightController boss = Fight<Boss4FightController>(4);
		boss.jumpTime = 100;
		Player().transform.position = new Vector3(0, 0, 8);
		Assert.True(Until(() => boss.fireAttacking, 1));
		if (dies) boss.GetComponent<EnemyStats>().GotHit(1000); else boss.jumpTime = 0;
		Assert.False(Until(() => GameObject.Find("BossFirepower(Clone)") != null, 1.5f));
		TestGame.NoExceptions();
	}

	// Boss 5 closes in leaning forward and its stretched fists hit the player; then it hides and comes out at the
	// waypoint farthest away.
	[Fact]
	public void Boss5PunchesWithStretchedArmsAndHides()
	{
		Boss5FightController boss = Fight<Boss5FightController>(5);
		Assert.True(Until(Hurt, 5));
		Vector2 far = Farthest(boss);
		boss.jumpTime = 0;
		Assert.True(Until(() => boss.state == stretchBossState.Run, 1));
		Assert.Equal("stretch_hide", boss.animationPart.animation.Internal_Current);
		Assert.True(Until(() => boss.state == stretchBossState.Attack, 3));
		Assert.True(Off(far, boss.gameObject) < 0.01f);
		TestGame.NoExceptions();
	}

	// Boss 6 raises rock spikes under the player; then it dives underground, charges at the player and comes up, its
	// emerge clip playing through once (issue 26).
	[Fact]
	public void Boss6RaisesRocksAndBurrows()
	{
		Boss6FightController boss = Fight<Boss6FightController>(6);
		boss.burrowTimer = 100;
		Assert.True(Until(() => GameObject.Find("BossEarthAttack(Clone)") != null, 2));
		Assert.True(Until(Hurt, 10));
		boss.burrowTimer = 0;
		boss.undergroundTimer = 1;
		Assert.True(Until(() => boss.bState == burrowState.underground, 2));
		float far = Vector3.Distance(boss.transform.position, Player().transform.position);
		EngineHost.Run(0.2f);
		Assert.True(Vector3.Distance(boss.transform.position, Player().transform.position) < far - 5);
		Assert.True(Until(() => boss.animationPart.animation.IsPlaying("earth_leave_underground"), 2));
		EngineHost.Run(0.5f);
		Assert.True(boss.animationPart.animation["earth_leave_underground"].time > 0.4f);
		Assert.True(Until(() => boss.state == earthBossState.Attack, 4));
		TestGame.NoExceptions();
	}

	// Boss 7 flings objects at the player by telekinesis; then it escapes to the waypoint farthest away.
	[Fact]
	public void Boss7FlingsObjectsAndEscapes()
	{
		Boss7FightController boss = Fight<Boss7FightController>(7);
		Assert.True(Until(() => GameObject.Find("BossTelekinesisPower(Clone)") != null, 2));
		Assert.True(Until(Hurt, 5));
		Vector2 far = Farthest(boss);
		boss.jumpTime = 0;
		Assert.True(Until(() => boss.state == lavaBossState.Run, 1));
		Assert.True(Until(() => boss.state == lavaBossState.Attack, 5));
		Assert.True(Off(far, boss.gameObject) < 5);
		TestGame.NoExceptions();
	}

	// The player's primary power hurts the boss through its EnemyStats; when its health runs out the boss dies.
	[Fact]
	public void ThePlayersPowerWearsTheBossDown()
	{
		BossFightController fight = Fight<BossFightController>(1);
		EnemyStats stats = fight.GetComponent<EnemyStats>();
		Player().transform.position = new Vector3(0, 0, 14);
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		Assert.True(Until(() => stats.health < stats.maxHealth, 1));
		Assert.False(fight.dead);
		Assert.True(Until(() => fight.dead, 4));
		TestGame.NoExceptions();
	}

	// Where the boss's escape or jump must end: the waypoint farthest from it now.
	static Vector2 Farthest(Component boss)
	{
		Transform far = null;
		foreach (Transform t in GameObject.FindGameObjectWithTag("BossTarget").transform)
			if (far == null || Vector3.Distance(t.position, boss.transform.position) > Vector3.Distance(far.position, boss.transform.position)) far = t;
		return new Vector2(far.position.x, far.position.z);
	}

	// How far the object stands from the ground point `at` (x, z).
	static float Off(Vector2 at, GameObject go) { return Vector2.Distance(at, new Vector2(go.transform.position.x, go.transform.position.z)); }
}
