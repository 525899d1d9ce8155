using UnityEngine;
using Xunit;

// Issue 8: the powers, chosen on the PowersObject before Level 1 loads (as the power menu leaves them), set on the
// player by PlayerAttackController, and used through the right pad, the touch screen and the defense/special buttons.
public class PowerTests
{
	// Level 1 past its tutorial (its buttons stay on) with these powers, the level's own enemies removed.
	static PlayerAttackController Level(primaryPowers primary, defensivePowers defense = defensivePowers.pulse, specialPowers special = specialPowers.fly)
	{
		TestGame.Fresh();
		PlayerPrefs.SetInt("progress", 2);
		PowersObject powers = ((GameObject)Object.Instantiate(Resources.Load("Powers/PowersObject"))).GetComponent<PowersObject>();
		powers.primary = primary;
		powers.defense = defense;
		powers.special = special;
		EngineHost.RegisterScene("Level1", Level1Scene.Build);
		Application.LoadLevel("Level1");
		EngineHost.Run(1f);
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
			Object.DestroyImmediate(e);
		return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAttackController>();
	}

	// A real grunt, kept stunned (hanging where it is put) so only the power moves it.
	static EnemyStats Grunt(float x, float z)
	{
		GameObject grunt = (GameObject)Object.Instantiate(Resources.Load("Grunt"), new Vector3(x, 0, z), Quaternion.identity);
		EngineHost.Step(0.02f);
		EnemyStats stats = grunt.GetComponent<EnemyStats>();
		stats.Stun(60);
		return stats;
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(EngineHost.Logged, l => l.Contains("Exception"));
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
		EnemyStats near = Grunt(0, range), far = Grunt(3, 35);
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.3f);
		Assert.Equal(power.ToString(), attacks.primaryAttack.GetType().Name.Replace("PrimaryPower", "").ToLowerInvariant());
		Assert.NotNull(GameObject.Find(effect));
		Assert.True(near.health < near.maxHealth, "health " + near.health);
		System.IO.File.AppendAllText("/tmp/ptest/dbg.txt", power + " near " + near.health + " dead " + near.dead + " far " + far.health + " grunt " + near.transform.position + "\n");
		Assert.Equal(far.maxHealth, far.health);

		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.1f);
		Assert.Null(GameObject.Find(effect));
		NoExceptions();
	}

	// Where a world point shows on the screen through the main camera.
	static Vector2 OnScreen(Vector3 world)
	{
		Camera cam = Camera.main;
		Vector3 p = cam.transform.InverseTransformPoint(world);
		float h = (float)System.Math.Tan(cam.fieldOfView * System.Math.PI / 360), w = h * Screen.width / Screen.height;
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
		EngineHost.SetTouch(1, OnScreen(grunt.transform.position + Vector3.up));
		EngineHost.Step(0.02f);
		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.6f);
		System.IO.File.AppendAllText("/tmp/ptest/dbg.txt", power + " health " + grunt.health + " at " + grunt.transform.position + " stun " + grunt.stunnedCount + " " + OnScreen(grunt.transform.position + Vector3.up) + "\n");
		Assert.True(grunt.maxHealth - grunt.health >= damage, "health " + grunt.health);
		Assert.Equal(knocked, grunt.transform.position.z > 10 && grunt.stunnedCount <= 3.5f);
		Assert.True(attacks.primaryAttack.touchDependant);
		NoExceptions();
	}
}
