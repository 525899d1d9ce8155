/*
 * Loads Level 1 with chosen powers and checks each power's effect objects, damage, knock-downs,
 * durations, cooldowns and charges against grunts placed at known spots. Level and Grunt set the
 * world up. The pads are held with touches 0 and 1 while Press taps a button with touch 2, so a
 * tap never lifts a pad. Simulated time advances through EngineHost.Run and Step before each
 * check.
 */
using UnityEngine;
using Xunit;

// Issue 8: the powers, chosen on the PowersObject before Level 1 loads (as the power menu leaves them), set on the
// player by PlayerAttackController, and used through the right pad, the touch screen and the defense/special buttons.
public class PowerTests
{
	// Level 1 past its tutorial (its buttons stay on) with these powers, the level's own enemies removed.
	internal static PlayerAttackController Level(primaryPowers primary, defensivePowers defense = defensivePowers.pulse, specialPowers special = specialPowers.fly, int charges = 0)
	{
		TestGame.Fresh();
		PlayerPrefs.SetInt("progress", 2);
		// Charges for powers 20 and 21; the SteelRain and BFR tests read them back through
		// PlayerData.checkPower.
		PlayerPrefs.SetInt("power20", charges);
		PlayerPrefs.SetInt("power21", charges);
		PowersObject powers = ((GameObject)Object.Instantiate(Resources.Load("Powers/PowersObject"))).GetComponent<PowersObject>();
		powers.primary = primary;
		powers.defense = defense;
		powers.special = special;
		EngineHost.RegisterScene("Level1", Level1Scene.Build);
		Application.LoadLevel("Level1");
		// 0.1 s lets the scene spawn its enemies; DestroyImmediate removes them at once, before
		// the remaining 0.9 s in which they could act.
		EngineHost.Run(0.1f);
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
			Object.DestroyImmediate(e);
		EngineHost.Run(0.9f);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAttackController>();
	}

	// A real grunt, started out of the player's sight, then stunned (hanging where it is put) so only the power moves it.
	static EnemyStats Grunt(float x, float z)
	{
		GameObject grunt = (GameObject)Object.Instantiate(Resources.Load("Grunt"), new Vector3(x, 0, 1000), Quaternion.identity);
		EngineHost.Step(0.02f);
		EnemyStats stats = grunt.GetComponent<EnemyStats>();
		// Stunned after one frame at z 1000 and before being moved, so it arrives in place already
		// stunned.
		stats.Stun(60);
		grunt.transform.position = new Vector3(x, 0, z);
		return stats;
	}


	[Theory]
	[InlineData(primaryPowers.electric, "ElectricPrefab(Clone)", 5f)]
	[InlineData(primaryPowers.laser, "LaserBeam(Clone)", 25f)]
	[InlineData(primaryPowers.fire, "FirePower(Clone)", 12f)]
	[InlineData(primaryPowers.freeze, "FreezePower(Clone)", 12f)]
	[InlineData(primaryPowers.claw, "ClawL", 1.5f)]
	[InlineData(primaryPowers.sword, "SwordL", 3f)]
	[InlineData(primaryPowers.stretch, "FistL", 5f)]
	public void HeldPrimaryHurtsAnEnemyInItsRangeUntilThePadIsLetGo(primaryPowers power, string effect, float range)
	{
		PlayerAttackController attacks = Level(power);
		// The near grunt stands on the aim line at exactly the power's range, e.g. 25 for laser;
		// the far one at (3, 35) lies past every listed range.
		EnemyStats near = Grunt(0, range), far = Grunt(3, 35);
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.3f);
		// LaserPrimaryPower loses PrimaryPower and is lowercased to laser, which matches the enum
		// name.
		Assert.Equal(power.ToString(), attacks.primaryAttack.GetType().Name.Replace("PrimaryPower", "").ToLowerInvariant());
		Assert.NotNull(GameObject.Find(effect));
		Assert.True(near.health < near.maxHealth, "health " + near.health);
		Assert.Equal(far.maxHealth, far.health);
		// The fire and laser beams end on the first enemy along them (the frost's ray sweeps, as its start spins).
		Transform end = GameObject.Find(effect).transform.Find("end");
		if (end != null && power != primaryPowers.freeze) Assert.True(Vector3.Distance(end.position, near.transform.position) < 2, "beam ends at " + end.position);

		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.1f);
		Assert.Null(GameObject.Find(effect));
		TestGame.NoExceptions();
	}

	// Held past its time limit the effect goes and stays gone until the pad is let go and pressed again.
	[Theory]
	[InlineData(primaryPowers.claw, "ClawL", 10f)]
	[InlineData(primaryPowers.fire, "FirePower(Clone)", 5f)]
	[InlineData(primaryPowers.freeze, "FreezePower(Clone)", 10f)]
	[InlineData(primaryPowers.stretch, "FistL", 10f)]
	[InlineData(primaryPowers.sword, "SwordL", 10f)]
	public void HeldPrimaryEndsAtItsTimeLimitUntilThePadIsPressedAgain(primaryPowers power, string effect, float limit)
	{
		Level(power);
		Vector2 pad = Program.PadPoint("rightPad", new Vector2(0, 1));
		EngineHost.SetTouch(1, pad);
		// E.g. fire with limit 5 shows its effect at 4.5 s and none at 6.5 s, though the pad is
		// still held.
		EngineHost.Run(limit - 0.5f);
		Assert.NotNull(GameObject.Find(effect));
		EngineHost.Run(2f);
		Assert.Null(GameObject.Find(effect));

		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.1f);
		EngineHost.SetTouch(1, pad);
		EngineHost.Run(0.3f);
		Assert.NotNull(GameObject.Find(effect));
		TestGame.NoExceptions();
	}

	// Where a world point shows on the screen through the main camera.
	static Vector2 OnScreen(Vector3 world)
	{
		Camera cam = Camera.main;
		Vector3 p = cam.transform.InverseTransformPoint(world);
		// h is the tangent of half the vertical field of view (fieldOfView * π / 360 radians) and
		// w is h times the aspect ratio: the view's half-extents at depth 1.
		float h = (float)System.Math.Tan(cam.fieldOfView * System.Math.PI / 360), w = h * Screen.width / Screen.height;
		// Divides camera-space x and y by depth, then maps -1..1 to pixels; a point straight ahead
		// lands at the screen centre. Valid only for p.z > 0.
		return new Vector2((p.x / p.z / w + 1) / 2 * Screen.width, (p.y / p.z / h + 1) / 2 * Screen.height);
	}

	// Earth hurts, explode knocks back and down, telekinesis throws an object that hurts by its speed.
	[Theory]
	[InlineData(primaryPowers.earth, 100f, false)]
	[InlineData(primaryPowers.explode, 0f, true)]
	[InlineData(primaryPowers.telekinesis, 100f, false)]
	public void TouchedPrimaryStrikesTheEnemyTouchedOnScreen(primaryPowers power, float damage, bool knocked)
	{
		PlayerAttackController attacks = Level(power);
		EnemyStats grunt = Grunt(0, 8);
		Assert.False(GameObject.Find("rightPad").GetComponent<Joystick>().Alive);
		// Touches left of x 150 or below y 150 are not aimed.
		EngineHost.SetTouch(1, new Vector2(100, 200));
		EngineHost.Step(0.02f);
		Assert.False(attacks.primaryAttack.inUse);
		// One unit above the grunt's feet, held for a single frame and then lifted.
		EngineHost.SetTouch(1, OnScreen(grunt.transform.position + Vector3.up));
		EngineHost.Step(0.02f);
		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.6f);
		Assert.True(grunt.maxHealth - grunt.health >= damage, "health " + grunt.health);
		// Knocked means pushed past z 9 from 8, with the 60 s stun replaced by one of 3.5 or less;
		// earth and telekinesis must not do both.
		Assert.Equal(knocked, grunt.transform.position.z > 9 && grunt.stunnedCount <= 3.5f);
		Assert.True(attacks.primaryAttack.touchDependant);
		TestGame.NoExceptions();
	}

	static void Press(string button)
	{
		// Held at the button's centre for one frame; the release only takes effect on the next
		// step.
		EngineHost.SetTouch(2, Program.PadPoint(button, Vector2.zero));
		EngineHost.Step(0.02f);
		EngineHost.SetTouch(2, null);
	}

	// Pulse knocks down all round, the wave and the tornado only ahead; the button is off for the 1 s cooldown.
	[Theory]
	[InlineData(defensivePowers.pulse, 5f, true)]
	[InlineData(defensivePowers.wave, 15f, false)]
	[InlineData(defensivePowers.tornado, 10f, false)]
	public void DefensePowerKnocksDownTheEnemyAheadAndIsOffForItsCooldown(defensivePowers power, float z, bool behindToo)
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, power);
		EnemyStats ahead = Grunt(0, z), behind = Grunt(0, -z);
		GameObject button = GameObject.Find("DefenseButton");
		Press("DefenseButton");
		// Off on the press frame and still off at 0.62 s, back on by 1.12 s.
		Assert.False(button.active);
		EngineHost.Run(0.6f);
		Assert.True(ahead.stunnedCount <= 3.5f, "ahead " + ahead.stunnedCount);
		Assert.Equal(behindToo, behind.stunnedCount <= 3.5f);
		Assert.False(button.active);
		EngineHost.Run(0.5f);
		Assert.True(button.active);
		TestGame.NoExceptions();
	}

	// From 8 m the pull lands inside the last metre; from 3 m a full step would carry it past the centre.
	[Theory]
	[InlineData(8f)]
	[InlineData(3f)]
	public void VortexPullsEnemiesInForFiveSecondsThenThrowsThemOut(float x)
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.vortex);
		EnemyStats grunt = Grunt(x, 0);
		GameObject button = GameObject.Find("DefenseButton");
		Press("DefenseButton");
		EngineHost.Run(0.2f);
		Vector3 centre = GameObject.Find("Vortex(Clone)").transform.position;
		// By 0.22 s the grunt's ground position matches the vortex centre within 0.01, height
		// ignored, from either start.
		Assert.True(Vector2.Distance(new Vector2(grunt.transform.position.x, grunt.transform.position.z), new Vector2(centre.x, centre.z)) < 0.01f);
		EngineHost.Run(5f);
		Assert.Null(GameObject.Find("Vortex(Clone)"));
		Assert.True(Vector3.Distance(grunt.transform.position, centre) > 0.01f);
		// The button is still off at 5.22 s and back on by 9.22 s.
		Assert.False(button.active);
		EngineHost.Run(4f);
		Assert.True(button.active);
		TestGame.NoExceptions();
	}

	[Fact]
	public void FlyLiftsThePlayerOutOfAGruntsReachThenLandsAndRecharges()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.fly);
		PlayerStats stats = attacks.GetComponent<PlayerStats>();
		// Unstunned and four metres ahead, so it can hit the player if the flight fails.
		GameObject grunt = (GameObject)Object.Instantiate(Resources.Load("Grunt"), new Vector3(0, 0, 4), Quaternion.identity);
		GameObject button = GameObject.Find("SpecialButton");
		Press("SpecialButton");
		Assert.False(button.active);
		EngineHost.Run(2f);
		// Regeneration is off, so any hit in the next 1.5 s would show as lost health.
		stats.healthRegenSpeed = 0;
		float health = stats.health;
		EngineHost.Run(1.5f);
		Assert.True(attacks.transform.position.y > 15, "y " + attacks.transform.position.y);
		Assert.True(Vector3.Distance(grunt.transform.position, attacks.transform.position) > 10);
		Assert.Equal(health, stats.health);
		Assert.NotNull(GameObject.Find("FlyEmitter(Clone)"));
		EngineHost.Run(2f);
		// At 5.52 s the power is over, but the button stays off until the player has landed, by
		// 10.52 s.
		Assert.False(attacks.specialAttack.isPowerActive);
		Assert.False(button.active);
		EngineHost.Run(5f);
		Assert.True(attacks.GetComponent<CharacterController>().isGrounded);
		Assert.True(button.active);
		TestGame.NoExceptions();
	}

	[Fact]
	public void BarrierMakesThePlayerInvincibleAndKeepsEnemiesFiveMetresOut()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.barrier);
		PlayerStats stats = attacks.GetComponent<PlayerStats>();
		EnemyStats grunt = Grunt(0, 2);
		Press("SpecialButton");
		EngineHost.Step(0.02f);
		stats.GotHit(50);
		// One frame after the press a 50-point hit is ignored, and the grunt put 2 m away has been
		// pushed out to 5 m, with 0.01 of slack.
		Assert.Equal(stats.maxHealth, stats.health);
		Assert.True(Vector3.Distance(grunt.transform.position, attacks.transform.position) >= 4.99f);
		EngineHost.Run(5f);
		Assert.Null(GameObject.Find("Barrier(Clone)"));
		stats.GotHit(50);
		// With the barrier gone, the same hit costs the full 50.
		Assert.Equal(stats.maxHealth - 50, stats.health);
		TestGame.NoExceptions();
	}

	[Fact]
	public void SpeedDoublesThePlayersPaceForFiveSeconds()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.speed);
		PlayerControl control = attacks.GetComponent<PlayerControl>();
		Press("SpecialButton");
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
		EngineHost.Run(1f);
		Assert.Equal(40f, control.speed);
		Assert.True(control.curSpeed > 60, "speed " + control.curSpeed);
		Assert.NotNull(GameObject.Find("SpeedTrail(Clone)"));
		EngineHost.Run(4.1f);
		// After 5.12 s in all, speed is back from 40 to 20 and the trail is gone.
		Assert.Equal(20f, control.speed);
		Assert.Null(GameObject.Find("SpeedTrail(Clone)"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void LightningStrikesEnemiesAroundThePlayerThreeTimes()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.lightning);
		EnemyStats grunt = Grunt(3, 4);
		Press("SpecialButton");
		EngineHost.Run(0.45f);
		// Counting the press frame, the first strike has brought health to 50 or less by 0.47 s,
		// and the grunt is dead by 1.57 s.
		Assert.True(grunt.health <= 50, "health " + grunt.health);
		EngineHost.Run(1.1f);
		Assert.True(grunt.dead);
		EngineHost.Run(3f);
		Assert.Null(GameObject.Find("LightningPower(Clone)"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void StopTimeSlowsTheEnemiesButNotThePlayerForTenSeconds()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.stop);
		GameObject grunt = (GameObject)Object.Instantiate(Resources.Load("Grunt"), new Vector3(0, 0, -40), Quaternion.identity);
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
		EngineHost.Run(1f);
		Press("SpecialButton");
		// timeScale falls to 0.1 on the press frame; over the next second the grunt moves under
		// 1.5 units while the player still covers over 25 along z.
		Assert.Equal(0.1f, Time.timeScale);
		Vector3 gruntFrom = grunt.transform.position, playerFrom = attacks.transform.position;
		EngineHost.Run(1f);
		Assert.True(Vector3.Distance(grunt.transform.position, gruntFrom) < 1.5f);
		Assert.True(attacks.transform.position.z - playerFrom.z > 25);
		EngineHost.SetTouch(0, null);
		EngineHost.Run(9f);
		Assert.Equal(1f, Time.timeScale);
		TestGame.NoExceptions();
	}

	[Fact]
	public void InvisibilityHidesThePlayerFromGruntsFurtherThanFiveMetres()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.invisibility);
		Renderer mesh = attacks.transform.Find("christian_mesh1").renderer;
		GameObject grunt = (GameObject)Object.Instantiate(Resources.Load("Grunt"), new Vector3(0, 0, 20), Quaternion.identity);
		Press("SpecialButton");
		Assert.False(mesh.enabled);
		EngineHost.Run(2f);
		// 20 m out, the grunt stays put for 2 s; once the mesh is back at 10 s, it must come over
		// a unit closer within another second.
		Assert.True(grunt.transform.position.z > 19.9f);
		EngineHost.Run(8f);
		Assert.True(mesh.enabled);
		EngineHost.Run(1f);
		Assert.True(grunt.transform.position.z < 19);
		TestGame.NoExceptions();
	}

	[Fact]
	public void BFRSpendsAChargeToBurnEnemiesAheadAndRefusesWithNoneLeft()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.BFR, 1);
		GameObject number = GameObject.Find("SpecialAttackNumber");
		Assert.Equal("1", number.guiText.text);
		EnemyStats grunt = Grunt(0, 30);
		Press("SpecialButton");
		// The press spends the charge at once: the stored count and the counter text are 0, and
		// the counter is hidden while BFR runs.
		Assert.Equal(0, PlayerData.checkPower(21));
		Assert.Equal("0", number.guiText.text);
		Assert.False(number.active);
		EngineHost.Run(0.5f);
		Assert.True(grunt.dead);
		EngineHost.Run(14f);
		Assert.Null(GameObject.Find("BFR(Clone)"));
		Assert.True(number.active);
		Press("SpecialButton");
		Assert.Null(GameObject.Find("BFR(Clone)"));
		// The charge is gone, so this press spawns nothing and leaves specialAttackCounter
		// negative.
		Assert.True(attacks.specialAttackCounter < 0);
		TestGame.NoExceptions();
	}

	[Fact]
	public void SteelRainSpendsAChargeToDropBarsAheadAndRefusesWithNoneLeft()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.SteelRain, 1);
		Press("SpecialButton");
		Assert.Equal(0, PlayerData.checkPower(20));
		// The first bar falls about 200 m ahead, off by up to 5 m and blown aside: the grunt is put under it.
		GameObject bar;
		// Steps until the first Rain(Clone) exists and has fallen to 3 units or lower, then stands
		// a stunned grunt at its x and z.
		while ((bar = GameObject.Find("Rain(Clone)")) == null || bar.transform.position.y > 3)
			EngineHost.Step(0.02f);
		EnemyStats grunt = Grunt(bar.transform.position.x, bar.transform.position.z);
		EngineHost.Run(0.1f);
		// One bar leaves exactly 50 health, and it landed over 180 units ahead of the player along
		// z.
		Assert.Equal(50f, grunt.health);
		Assert.True(bar.transform.position.z - attacks.transform.position.z > 180);
		EngineHost.Run(7f);
		Assert.Null(GameObject.Find("SteelRainPower(Clone)"));
		Press("SpecialButton");
		Assert.Null(GameObject.Find("SteelRainPower(Clone)"));
		Assert.True(attacks.specialAttackCounter < 0);
		TestGame.NoExceptions();
	}

	[Fact]
	public void FreezeTurnsAFreezableEnemyItKillsIntoItsFrozenPrefab()
	{
		Level(primaryPowers.freeze);
		// A hand-made enemy: Enemy tag, a CharacterController raised one unit, and freezable
		// EnemyStats whose prefab is a bare Frozen object.
		GameObject enemy = new GameObject("Freezable");
		enemy.tag = "Enemy";
		enemy.AddComponent<CharacterController>().center = Vector3.up;
		EnemyStats stats = enemy.AddComponent<EnemyStats>();
		stats.freezable = true;
		stats.freezePrefab = new GameObject("Frozen");
		enemy.transform.position = new Vector3(0, 0, 8);
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.1f);
		Assert.True(stats.health < stats.maxHealth);
		EngineHost.Run(1f);
		// Unity's overloaded == reports the destroyed enemy as null; the copy is named
		// Frozen(Clone) and stands exactly where the enemy died, apart from the Frozen template at
		// the origin.
		Assert.True(enemy == null);
		Assert.Equal(new Vector3(0, 0, 8), GameObject.Find("Frozen(Clone)").transform.position);
		TestGame.NoExceptions();
	}

	// A change through the power menu's path cleans the old primary's effect up; an unchanged defense is kept.
	[Fact]
	public void ChangingPowersCleansUpTheOldPrimaryAndKeepsAnUnchangedDefense()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric);
		BaseDefensePower defense = attacks.defenseAttack;
		// The pad stays held throughout, so the laser starts on its own after the reload.
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.1f);
		Assert.NotNull(GameObject.Find("ElectricPrefab(Clone)"));
		PowersObject powers = GameObject.FindGameObjectWithTag("Powers").GetComponent<PowersObject>();
		powers.primary = primaryPowers.laser;
		// ResetPrimary then ReloadPowers must destroy the old ElectricPrefab and leave a single
		// BasePrimaryPower, while the defense instance is reused.
		powers.ResetPrimary();
		attacks.ReloadPowers();
		EngineHost.Run(0.1f);
		Assert.Null(GameObject.Find("ElectricPrefab(Clone)"));
		Assert.IsType<LaserPrimaryPower>(attacks.primaryAttack);
		Assert.Single(attacks.GetComponents(typeof(BasePrimaryPower)));
		Assert.Same(defense, attacks.defenseAttack);
		Assert.NotNull(GameObject.Find("LaserBeam(Clone)"));
		TestGame.NoExceptions();
	}

	[Fact]
	public void WhileASpecialIsActiveNeitherPrimaryNorDefenseStarts()
	{
		PlayerAttackController attacks = Level(primaryPowers.electric, defensivePowers.pulse, specialPowers.barrier);
		Press("SpecialButton");
		// Both the defense tap and the held pad come while the barrier is up, and both must be
		// ignored.
		Press("DefenseButton");
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.2f);
		Assert.Null(GameObject.Find("Pulse(Clone)"));
		Assert.Null(GameObject.Find("ElectricPrefab(Clone)"));
		EngineHost.Run(5f);
		// After the barrier ends, the still-held pad starts the primary, and a new defense tap
		// spawns Pulse on its own frame.
		Assert.NotNull(GameObject.Find("ElectricPrefab(Clone)"));
		Press("DefenseButton");
		Assert.NotNull(GameObject.Find("Pulse(Clone)"));
		TestGame.NoExceptions();
	}
}
