/*
 * Exercises the game's enemy scripts inside the engine host and checks health, score, animation
 * names and which objects remain. Each test builds its scene first, usually through Level, then
 * adds enemies whole from Resources prefabs with Spawn or assembles them from single components
 * with Make and Child, wiring fields such as beamStart or ctrl by hand. Time moves only through
 * EngineHost.Step and EngineHost.Run, so every assertion describes the state after exactly the
 * frames run before it. ScoreManager.currentScore and PlayerStats.Invisible are static, so tests
 * reset them, and most tests end with TestGame.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 9: the enemies (grunts, elites, their bolts, turrets, spider tank, missile launcher, landmines, tubes,
// chokepoints), the explosions that hit them and EnemyStats.
public class EnemyTests
{
	// Level 1 with its grunt and tutorial triggers (which stop bolts) removed, a player that does not heal, and the
	// score at zero.
	internal static GameObject Level()
	{
		GameObject player = TestGame.Level1();
		// DestroyImmediate takes the level's grunts and triggers out before any test object is
		// placed, so a later FindGameObjectWithTag("Enemy") finds only what the test itself
		// spawned.
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy")) Object.DestroyImmediate(e);
		foreach (TutorialTrigger t in Object.FindObjectsOfType(typeof(TutorialTrigger))) Object.DestroyImmediate(t.gameObject);
		// Without regeneration, every health check below compares against a fixed start of 100.
		Stats(player).healthRegenSpeed = 0;
		Stats(player).health = 100;
		// The score is static and would otherwise carry over from the previous test.
		ScoreManager.currentScore = 0;
		return player;
	}

	internal static GameObject Spawn(string prefab, Vector3 at)
	{
		// Clones get the prefab name plus "(Clone)", which tests check, as with "Grunt(Clone)" and
		// "LabGrunt(Clone)".
		return (GameObject)Object.Instantiate(Resources.Load(prefab), at, Quaternion.identity);
	}

	// A scene object as a level places it: components added in order, a box collider standing on the floor first.
	internal static GameObject Make(string name, Vector3 at, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = at;
		foreach (System.Type t in components)
		{
			Component c = go.AddComponent(t);
			// The box spans y 0 to 2 and one unit each way horizontally: at (53, 0, 53) it covers
			// x 52 to 54 and z 52 to 54.
			if (c is BoxCollider) { ((BoxCollider)c).center = new Vector3(0, 1, 0); ((BoxCollider)c).size = new Vector3(2, 2, 2); }
		}
		return go;
	}

	internal static GameObject Child(GameObject parent, string name, Vector3 local)
	{
		GameObject go = new GameObject(name);
		// The parent is set first, so the local position that follows is measured from the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		return go;
	}

	internal static PlayerStats Stats(GameObject player) { return (PlayerStats)player.GetComponent(typeof(PlayerStats)); }
	static EnemyStats Enemy(GameObject go) { return (EnemyStats)go.GetComponent(typeof(EnemyStats)); }
	internal static int Count<T>() where T : Object { return Object.FindObjectsOfType(typeof(T)).Length; }
	/// <summary>
	/// Counts RemoveAfterAnimation components, which the tests read as the explosion effects
	/// present.
	/// </summary>
	static int Explosions() { return Object.FindObjectsOfType(typeof(RemoveAfterAnimation)).Length; }

	[Fact]
	public void Level1GruntChasesAndPunchesThePlayerAndDiesToTheElectricAttackForItsScore()
	{
		GameObject player = TestGame.Level1(0.5f);
		GameObject grunt = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal("Grunt(Clone)", grunt.name);
		EngineHost.Run(3.5f);
		Assert.True(Vector3.Distance(grunt.transform.position, player.transform.position) < 3, "grunt at " + grunt.transform.position);
		Assert.True(Stats(player).health < 100);
		Assert.Equal("grunt_attack_melee", grunt.animation.Internal_Current);

		EngineHost.SetTouches(new Vector2(408, 120));	// the right pad (centred at 408,80), pushed up: forward
		EngineHost.Run(1f);
		Assert.True(Enemy(grunt).dead);
		EngineHost.SetTouches();
		// Killed but not yet scored: the 100 points only appear once the body has been removed,
		// 3.5 s later.
		Assert.Equal(0, ScoreManager.currentScore);
		EngineHost.Run(3.5f);
		Assert.True(grunt == null);
		Assert.Equal(100, ScoreManager.currentScore);
		TestGame.NoErrors();
	}

	[Fact]
	public void AngledBlastKnocksDownEnemiesInFrontPushesBodiesAndSetsOffBreakablesAndMines()
	{
		Level();
		// The blast is made with identity rotation, so it faces +z: from (50, 0, 50) the grunt at
		// z 55 is in front and the one at z 45 behind, and the crate, barrel and mine all lie at z
		// 53 to 55.
		GameObject front = Spawn("Grunt", new Vector3(50, 0, 55)), behind = Spawn("Grunt", new Vector3(50, 0, 45));
		GameObject crate = Make("Crate", new Vector3(53, 0, 53), typeof(BoxCollider), typeof(Rigidbody));
		GameObject barrel = Make("Barrel", new Vector3(47, 0, 53), typeof(BoxCollider), typeof(Rigidbody), typeof(Animation), typeof(DestroyableObject));
		GameObject mine = Make("Mine", new Vector3(55, 0, 55), typeof(BoxCollider), typeof(Animation), typeof(LandmineController));
		mine.collider.isTrigger = true;
		// One frame runs before the blast, so the push is measured from where the grunt stands
		// after it.
		EngineHost.Step(0.02f);
		Vector3 frontAt = front.transform.position;
		Make("Blast", new Vector3(50, 0, 50), typeof(AngledExplosionBlast), typeof(BasicExplosion));
		// A single frame after the blast is enough for every effect asserted below.
		EngineHost.Step(0.02f);

		Assert.True(Enemy(front).stunnedCount > 0 && front.transform.position.z > frontAt.z + 10, "pushed to " + front.transform.position);
		Assert.Equal("grunt_get_up", front.animation.Internal_Current);
		Assert.Equal(0f, Enemy(behind).stunnedCount);
		Assert.True(crate.rigidbody.velocity.magnitude > 10);
		Assert.False(barrel.collider.enabled);
		Assert.Equal("explode", barrel.animation.Internal_Current);
		Assert.True(mine == null);
		// 50 is what one landmine going off scores in
		// LandmineGoesOffForThePlayerAndDetonatorsOnly, so the stunned grunt, crate and barrel add
		// nothing.
		Assert.Equal(50, ScoreManager.currentScore);
		Assert.Equal(1, Explosions());
		// After 1.3 s the exploded barrel must be gone; the same wait is used for every exploded
		// breakable below.
		EngineHost.Run(1.3f);
		Assert.True(barrel == null);
		TestGame.NoErrors();
	}

	// The known gap: explosionBlast hands itself to Explosion(AngledExplosionBlast); it now is one, with its own reach.
	[Fact]
	public void ExplosionBlastKnocksDownGruntsAndElitesAllAround()
	{
		Level();
		// The grunt stands 30 units in front of the blast and the elite 40 units behind, so both
		// sides are covered.
		GameObject grunt = Spawn("Grunt", new Vector3(50, 0, 80)), elite = Spawn("ElitePrefab", new Vector3(50, 0, 10));
		EngineHost.Step(0.02f);
		Vector3 gruntAt = grunt.transform.position;
		Make("Blast", new Vector3(50, 0, 50), typeof(explosionBlast), typeof(BasicExplosion));
		EngineHost.Step(0.02f);
		// stunnedCount is a float (it is compared with 0f above); the grunt's must pass 3 and the
		// elite's 1.
		Assert.True(Enemy(grunt).stunnedCount > 3 && Enemy(elite).stunnedCount > 1);
		Assert.True(grunt.transform.position.z > gruntAt.z + 1);
		TestGame.NoErrors();
	}

	[Fact]
	public void EliteShootsBoltsThatHurtThePlayerAndScoresWhenKilled()
	{
		GameObject player = Level();
		GameObject elite = Spawn("ElitePrefab", new Vector3(0, 0, 30));
		EngineHost.Run(0.25f);
		Assert.Equal(1, Count<EnergyBolt>());
		Assert.Equal("Shot", ((EnergyBolt)Object.FindObjectsOfType(typeof(EnergyBolt))[0]).tag);
		EngineHost.Run(0.75f);
		// Health at most 90 after one second means at least 10 points lost, since Level turned
		// regeneration off.
		Assert.True(Stats(player).health <= 90);

		Enemy(elite).GotHit(101);
		Assert.True(Enemy(elite).dead);
		// 3.1 s until the dead elite is removed and its 200 points are counted.
		EngineHost.Run(3.1f);
		Assert.True(elite == null);
		Assert.Equal(200, ScoreManager.currentScore);
		TestGame.NoErrors();
	}

	// An enemy bolt hurts no enemy, a player's bolt does; a reflector turns it, an ignore marker lets it through.
	[Theory]
	[InlineData(typeof(EnemyStats), true, 100f, false)]
	[InlineData(typeof(EnemyStats), false, 90f, false)]
	[InlineData(typeof(EnergyBoltReflector), true, 100f, true)]
	[InlineData(typeof(EnergyBoltIgnore), true, 100f, true)]
	public void EnergyBoltHitsTheOtherSideAndStopsUnlessReflectedOrIgnored(System.Type target, bool enemyBolt, float health, bool goesOn)
	{
		TestGame.Fresh();
		// The target's box spans z 4 to 6 and y 0 to 2, across the bolt's path from (0, 1, 0)
		// along +z.
		GameObject thing = Make("Thing", new Vector3(0, 0, 5), typeof(BoxCollider), typeof(EnemyStats));
		if (target != typeof(EnemyStats)) thing.AddComponent(target);
		GameObject bolt = Spawn("EnergyBoltPrefab", new Vector3(0, 1, 0));
		EnergyBolt energy = (EnergyBolt)bolt.GetComponent(typeof(EnergyBolt));
		energy.direction = Vector3.forward;
		// enemy is set before the first frame, so the bolt flies as the side under test from the
		// start.
		energy.enemy = enemyBolt;
		EngineHost.Run(0.1f);
		// A player's bolt takes 10 off the 100 starting health; an enemy's bolt takes nothing but
		// still stops.
		Assert.Equal(health, Enemy(thing).health);
		Assert.Equal(goesOn, bolt != null);
		// When the bolt flies on, only EnergyBoltIgnore leaves its direction at forward; a
		// reflector must have turned it.
		if (goesOn) Assert.Equal(target == typeof(EnergyBoltIgnore), energy.direction == Vector3.forward);
	}

	// Both turrets shoot a player in range until destroyed, then score once and are removed; a gatling bolt does half.
	[Theory]
	[InlineData(false, 150)]
	[InlineData(true, 250)]
	public void TurretShootsThePlayerInRangeAndScoresWhenDestroyed(bool gatling, int score)
	{
		GameObject player = Level();
		// The gatling is assembled from its components at height 3.25; the plain turret comes
		// whole from its prefab.
		GameObject turret = gatling
			? Make("Gatling", new Vector3(0, 3.25f, 20), typeof(BoxCollider), typeof(Animation), typeof(EnemyStats), typeof(GatlingTurretController), typeof(DestroyableObject), typeof(ExplosionEffectOnExplode))
			: Spawn("Turret", new Vector3(0, 0, 20));
		EngineHost.Run(0.1f);
		Assert.Equal(1, Count<EnergyBolt>());
		Assert.Equal(gatling ? 5f : 10f, ((EnergyBolt)Object.FindObjectsOfType(typeof(EnergyBolt))[0]).damage);
		EngineHost.Run(0.9f);
		Assert.True(Stats(player).health < 100);

		Enemy(turret).GotHit(101);
		// Scoring, the explode animation and the one effect all follow within one frame of the
		// kill.
		EngineHost.Step(0.02f);
		Assert.Equal(score, ScoreManager.currentScore);
		Assert.Equal("explode", turret.animation.Internal_Current);
		Assert.Equal(1, Explosions());
		EngineHost.Run(1.3f);
		Assert.True(turret == null);
		// By now the turret's bolts are gone too, and the score has not been counted a second
		// time.
		Assert.Equal(0, Count<EnergyBolt>());
		Assert.Equal(score, ScoreManager.currentScore);
		TestGame.NoErrors();
	}

	[Fact]
	public void TurretStaysClosedWhileThePlayerIsFarOrInvisible()
	{
		Level();
		GameObject turret = Spawn("Turret", new Vector3(0, 0, 60));
		EngineHost.Run(0.5f);
		PlayerStats.Invisible = true;
		// Moved 10 units away while invisible: in range, yet it must neither shoot nor leave its
		// idle animation.
		turret.transform.position = new Vector3(0, 0, 10);
		EngineHost.Run(0.5f);
		Assert.Equal(0, Count<EnergyBolt>());
		Assert.Equal("turret_idle", turret.animation.Internal_Current);
		// Invisible is static, so it is cleared for the tests that follow.
		PlayerStats.Invisible = false;
	}

	[Fact]
	public void LaserTurretBeamsAtThePlayerInRangeAndIsShutDownForItsScore()
	{
		GameObject player = Level();
		GameObject turret = Make("LaserTurret", new Vector3(0, 0, 20), typeof(BoxCollider), typeof(EnemyStats), typeof(DestroyableObject));
		// beamEnd sits under beam, which sits 1 unit above the turret, so both start at (0, 1,
		// 20).
		GameObject start = Child(turret, "beam", new Vector3(0, 1, 0)), end = Child(start, "beamEnd", Vector3.zero);
		end.layer = 2;
		((SphereCollider)end.AddComponent(typeof(SphereCollider))).isTrigger = true;
		end.AddComponent(typeof(LaserEndCollider));
		LaserTurretController laser = (LaserTurretController)turret.AddComponent(typeof(LaserTurretController));
		// The beam ends are assigned after AddComponent but before any frame runs.
		laser.beamStart = start.transform;
		laser.beamEnd = end.transform;
		EngineHost.Run(0.2f);
		Assert.True(Vector3.Distance(end.transform.position, player.transform.position) < 1, "beam ends at " + end.transform.position);
		Assert.True(laser.laserSound.audio.isPlaying);
		// More than 30 points lost within 0.2 s of beaming, with no regeneration.
		Assert.True(Stats(player).health < 70);

		// Moving the player 60 units behind the turret must, within one frame, collapse the beam
		// back onto its start and silence it.
		player.transform.position = new Vector3(0, 1, -40);
		EngineHost.Step(0.02f);
		Assert.Equal(start.transform.position, end.transform.position);
		Assert.False(laser.laserSound.audio.isPlaying);

		Enemy(turret).GotHit(101);
		EngineHost.Step(0.02f);
		// The kill also destroys the beam child.
		Assert.True(laser.dead && start == null);
		Assert.Equal(200, ScoreManager.currentScore);
		TestGame.NoErrors();
	}

	// The tank's hits land on its collider child, whose DetonatorRelay hands the death to the tank.
	[Fact]
	public void SpiderTankClosesInShootsAndExplodesWhenItsColliderIsDestroyed()
	{
		GameObject player = Level();
		GameObject tank = Make("SpiderTank", new Vector3(0, 0, 150), typeof(CharacterController), typeof(Animation));
		// A 180-degree turn about y makes the tank face -z, the way it must move to get below z
		// 145.
		tank.transform.rotation = Quaternion.Euler(0, 180, 0);
		((CharacterController)tank.collider).center = new Vector3(0, 1, 0);
		GameObject body = Child(tank, "SpiderTankCollider", Vector3.zero);
		((BoxCollider)body.AddComponent(typeof(BoxCollider))).center = new Vector3(0, 1, 0);
		body.AddComponent(typeof(EnemyStats));
		((DetonatorRelay)body.AddComponent(typeof(DetonatorRelay))).ctrl = tank;
		Child(Child(tank, "Bone009", new Vector3(0, 2.5f, 0)), "GUN", Vector3.zero);
		tank.AddComponent(typeof(SpiderTankController));
		EngineHost.Run(2f);
		// After 2 s it must have moved more than 5 units along -z without firing yet.
		Assert.True(tank.transform.position.z < 145, "tank at " + tank.transform.position);
		Assert.Equal(0, Count<EnergyBolt>());
		// Teleported to z 50, from where its shots must hurt the player within a second.
		tank.transform.position = new Vector3(0, 0, 50);
		EngineHost.Run(1f);
		Assert.True(Stats(player).health < 100);

		// The hit goes to the collider child; the tank itself has no EnemyStats.
		Enemy(body).GotHit(101);
		EngineHost.Step(0.02f);
		Assert.False(tank.collider.enabled);
		Assert.Equal("explode", tank.animation.Internal_Current);
		EngineHost.Run(3.1f);
		Assert.True(tank == null);
		// 400 points and one effect, counted once the tank has been removed after 3.1 s.
		Assert.Equal(400, ScoreManager.currentScore);
		Assert.Equal(1, Explosions());
		TestGame.NoErrors();
	}

	[Fact]
	public void MissileLauncherFiresAtAnAirbornePlayerReloadsAndScoresOnlyWhenLoaded()
	{
		GameObject player = Level();
		GameObject launcher = Make("Launcher", new Vector3(0, 0, 20), typeof(BoxCollider), typeof(EnemyStats), typeof(DestroyableObject));
		// The slot sits 3 units above the launcher; loaded missiles are looked for among its
		// children.
		Transform slot = Child(launcher, "missile_position", new Vector3(0, 3, 0)).transform;
		MissileLauncherController ctrl = (MissileLauncherController)launcher.AddComponent(typeof(MissileLauncherController));
		ctrl.missilePrefab = (GameObject)Resources.Load("Missile");
		EngineHost.Run(0.5f);
		MissileController missile = (MissileController)slot.GetComponentInChildren(typeof(MissileController));
		// Within 0.5 s a missile has been placed under the slot, not yet flying.
		Assert.False(missile.flying);

		// Lifting the player 30 units up is what sets off the launch.
		player.transform.position = new Vector3(0, 30, 0);
		EngineHost.Run(0.8f);
		Assert.True(missile.flying && missile.emitter.emit);
		// A launched missile is detached from the slot.
		Assert.Null(missile.transform.parent);
		EngineHost.Run(10f);
		Assert.True(missile == null);
		// After 10 s the fired missile is gone and exactly one new missile sits in the slot: the
		// launcher has reloaded.
		Assert.Single(slot.GetComponentsInChildren(typeof(MissileController)));

		Enemy(launcher).GotHit(101);
		EngineHost.Step(0.02f);
		// The kill also destroys the slot with whatever it holds.
		Assert.True(ctrl.dead && slot == null);
		Assert.Equal(150, ScoreManager.currentScore);
		// One not yet loaded scores nothing.
		((MissileLauncherController)Make("Empty", new Vector3(0, 0, 40), typeof(MissileLauncherController)).GetComponent(typeof(MissileLauncherController))).Detonate();
		// That launcher got no slot, no prefab and no frame before Detonate, so it never loaded.
		Assert.Equal(150, ScoreManager.currentScore);
		TestGame.NoErrors();
	}

	[Fact]
	public void MissileHurtsThePlayerItHitsAndBlowsUp()
	{
		GameObject player = Level();
		// The missile must reach the player within its first frame, taking health from 100 to 25.
		GameObject missile = Spawn("Missile", new Vector3(0, 1, 0.5f));
		EngineHost.Step(0.02f);
		Assert.True(missile == null);
		Assert.Equal(25f, Stats(player).health);
		Assert.Equal(1, Explosions());
	}

	// A mine goes off for the player (50 damage) and for anything carrying a MineDetonator, not for other bodies.
	[Theory]
	[InlineData("player", 50f, true)]
	[InlineData("detonator", 100f, true)]
	[InlineData("crate", 100f, false)]
	public void LandmineGoesOffForThePlayerAndDetonatorsOnly(string what, float health, bool goesOff)
	{
		GameObject player = Level();
		GameObject mine = Make("Mine", new Vector3(0, 0, 10), typeof(BoxCollider), typeof(Animation), typeof(LandmineController));
		mine.collider.isTrigger = true;
		// The player is put on the mine; the two bodies are placed half a unit off its centre.
		if (what == "player") player.transform.position = new Vector3(0, 1, 10);
		else if (what == "detonator") Make(what, new Vector3(0, 0, 10.5f), typeof(BoxCollider), typeof(Rigidbody), typeof(MineDetonator));
		else Make(what, new Vector3(0, 0, 10.5f), typeof(BoxCollider), typeof(Rigidbody));
		// Both boxes are 2 units deep: the mine's spans z 9 to 11 and the body's 9.5 to 11.5, so
		// they overlap from the first frame.
		EngineHost.Run(0.1f);
		Assert.Equal(health, Stats(player).health);
		Assert.Equal(goesOff, mine == null);
		// Going off is worth 50 points and leaves one effect, whatever set it off.
		Assert.Equal(goesOff ? 50 : 0, ScoreManager.currentScore);
		Assert.Equal(goesOff ? 1 : 0, Explosions());
	}

	[Fact]
	public void BrokenTubeLetsOutOneLabGruntForItsScore()
	{
		Level();
		GameObject rack = Make("Rack", new Vector3(30, 0, 30));
		// The tube sits 2 units in front of its rack, at (30, 0, 32) in the world.
		GameObject tube = Child(rack, "Tube", new Vector3(0, 0, 2));
		foreach (System.Type t in new[] { typeof(BoxCollider), typeof(EnemyStats), typeof(DestroyableObject), typeof(TubeController) }) tube.AddComponent(t);
		EngineHost.Step(0.02f);
		Enemy(tube).GotHit(101);
		EngineHost.Step(0.02f);
		GameObject grunt = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal("LabGrunt(Clone)", grunt.name);
		// The grunt comes out at the rack's position, (30, 0, 30), not at the tube's.
		Assert.True(Vector3.Distance(new Vector3(30, 0, 30), grunt.transform.position) < 0.01f);
		((TubeController)tube.GetComponent(typeof(TubeController))).Detonate();
		// After a second Detonate there is still only one enemy and the score is still 50.
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.Equal(50, ScoreManager.currentScore);
		EngineHost.Run(1.3f);
		// The broken tube is removed after 1.3 s; the grunt it released stays.
		Assert.True(tube == null && grunt != null);
		TestGame.NoErrors();
	}

	// A breakable with EnemyStats (a gatling, a tube) ignores blasts and goes off once, when it is killed (Level 1's
	// chokepoint, which the pulse opens, is walked through in LevelFlowTests).
	[Fact]
	public void BreakableWithEnemyStatsIgnoresBlastsAndGoesOffOnceWhenKilled()
	{
		Level();
		GameObject breakable = Make("Breakable", new Vector3(0, 0, 30), typeof(BoxCollider), typeof(Animation), typeof(EnemyStats), typeof(DestroyableObject));
		EngineHost.Step(0.02f);
		// Explode, as a blast would send it, is ignored: the collider stays on.
		breakable.SendMessage("Explode");
		Assert.True(breakable.collider.enabled);
		Enemy(breakable).GotHit(101);
		EngineHost.Step(0.02f);
		Assert.False(breakable.collider.enabled);
		Assert.Equal("explode", breakable.animation.Internal_Current);
		breakable.animation.Stop();
		// With the animation stopped by hand, a Die message must not start the explosion again.
		breakable.SendMessage("Die");
		Assert.Null(breakable.animation.Internal_Current);
		EngineHost.Run(1.3f);
		Assert.True(breakable == null);
		TestGame.NoErrors();
	}

	// EnemyStats: a kill needs health below zero and happens once; disabled stats take no damage but flash;
	// a freezing kill leaves one freeze prefab in the enemy's place, however many freezes land that frame.
	[Fact]
	public void EnemyStatsKillsBelowZeroOnceFlashesAndFreezesIntoItsPrefab()
	{
		Level();
		GameObject grunt = Spawn("Grunt", new Vector3(50, 0, 50)), other = Spawn("Grunt", new Vector3(60, 0, 50));
		EngineHost.Step(0.02f);
		EnemyStats stats = Enemy(grunt);
		FlashRedWhenHit flash = (FlashRedWhenHit)grunt.GetComponentInChildren(typeof(FlashRedWhenHit));
		// From 100, a 100-point hit leaves health at exactly zero, which is not yet a kill; one
		// more point is.
		stats.GotHit(100);
		Assert.False(stats.dead);
		Assert.Equal(flash.HitColor, flash.activeRendererMaterial.color);
		stats.GotHit(1);
		Assert.True(stats.dead);
		string dying = grunt.animation.Internal_Current;
		Assert.StartsWith("grunt_die_", dying);
		// Hits after death change nothing: the dying animation stays the one first chosen.
		stats.GotHit(50);
		Assert.Equal(dying, grunt.animation.Internal_Current);

		stats = Enemy(other);
		// Disabled stats leave health at 100.
		stats.enabled = false;
		stats.GotHit(50);
		Assert.Equal(100f, stats.health);
		stats.enabled = true;
		// An object made in the scene serves as the freeze prefab; its clone is named
		// IceBlock(Clone).
		stats.freezePrefab = new GameObject("IceBlock");
		// Freeze(50) alone does not kill but tints the enemy with FreezeColor.
		stats.Freeze(50);
		Assert.Equal(((FlashRedWhenHit)other.GetComponentInChildren(typeof(FlashRedWhenHit))).FreezeColor, ((FlashRedWhenHit)other.GetComponentInChildren(typeof(FlashRedWhenHit))).activeRendererMaterial.color);
		Vector3 at = other.transform.position;
		// Two 51-point freezes land in the same frame after the 50 above and kill it; however many
		// land, only one ice block may appear.
		stats.Freeze(51);
		stats.Freeze(51);
		EngineHost.Step(0.02f);
		Assert.True(other == null);
		// The ice block takes the frozen enemy's last position.
		Assert.Equal(at, GameObject.Find("IceBlock(Clone)").transform.position);
		// The template IceBlock is itself a GameObject, so the predicate counts only clones.
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "IceBlock(Clone)");
		TestGame.NoErrors();
	}
}
