/*
 * Drives each hazard component through the engine host and checks its effect on the player, on
 * other bodies or on itself. Each test builds a level or a fresh game, places the hazard as a bare
 * object with just the colliders and named children its controller uses, runs a set stretch of
 * simulated time and asserts on health, positions, counts or flags. The run lengths are chosen so
 * that one assertion falls before a timed change and the next falls after it.
 */
using UnityEngine;
using Xunit;
using static EnemyTests;

// Issue 9: the hazards (lava and lava balls, laser bars and bridges, the wrecking ball, slime, up-woosh, wind wall).
public class HazardTests
{
	// Lava, slime and a laser bar's beam hurt the player on every physics step it stays inside (the first
	// step only enters); the lava's texture scrolls meanwhile.
	[Theory]
	[InlineData(typeof(LavaController), 5f)]
	[InlineData(typeof(slimeController), 2f)]
	[InlineData(typeof(LaserCollider), 2f)]
	public void TriggerHazardHurtsThePlayerEachStepInside(System.Type hazard, float damage)
	{
		GameObject player = Level();
		GameObject area = Make("Hazard", Vector3.zero, typeof(BoxCollider), typeof(Renderer), hazard);
		area.collider.isTrigger = true;
		// 0.22 s is eleven 0.02 s steps and the first only enters, so ten hits land; lava at 5
		// leaves 100 - 50 = 50 health.
		EngineHost.Run(0.22f);
		Assert.Equal(100 - 10 * damage, Stats(player).health, 3);
		// An offset of 0.044 after 0.22 s is a scroll of 0.2 per second along x.
		if (hazard == typeof(LavaController))
			Assert.Equal(0.044f, area.renderer.materials[0].GetTextureOffset("_MainTex").x, 4);

		player.transform.position = new Vector3(0, 1, 10);
		EngineHost.Run(0.1f);
		Assert.Equal(100 - 10 * damage, Stats(player).health, 3);
		TestGame.NoErrors();
	}

	[Fact]
	public void LavaballCannonShootsBallsThatBurnThePlayerAndBallsAtRestGo()
	{
		GameObject player = Level();
		GameObject cannon = Make("Cannon", new Vector3(0, 2, 6), typeof(LavaballCannon));
		cannon.transform.rotation = Quaternion.Euler(0, 180, 0);
		((LavaballCannon)cannon.GetComponent(typeof(LavaballCannon))).fireInterval = 100;
		// Turned 180 degrees, the cannon at z = 6 faces the player near the origin; with
		// fireInterval at 100 only its first shot falls in these 4 s, and that one hit leaves 50
		// health, with the ball gone afterwards.
		EngineHost.Run(4f);
		Assert.Equal(50f, Stats(player).health);
		Assert.Equal(0, Count<LavaballController>());

		// A ball spawned far from the player, at rest, is still there after 0.3 s and removed by
		// 0.8 s.
		Spawn("Level4/LavaBall", new Vector3(20, 0.5f, 20));
		EngineHost.Run(0.3f);
		Assert.Equal(1, Count<LavaballController>());
		EngineHost.Run(0.5f);
		Assert.Equal(0, Count<LavaballController>());
		TestGame.NoErrors();
	}

	// Issue 19: a cannon fires only while a camera sees it: left behind by the camera following the player it stops,
	// and back in view it fires again.
	[Fact]
	public void LavaballCannonFiresOnlyWhileInView()
	{
		GameObject player = Level();
		GameObject cannon = Make("Cannon", new Vector3(0, 2, 6), typeof(Renderer), typeof(LavaballCannon));
		((LavaballCannon)cannon.GetComponent(typeof(LavaballCannon))).fireInterval = 0.5f;
		// One step first, so the cannon starts out in view before the player moves 150 away.
		EngineHost.Step(0.02f);
		player.transform.position = new Vector3(0, 1, 150);
		EngineHost.Run(6f);
		Assert.Equal(0, Count<LavaballController>());

		// Back in view within a second; what is left of its random start delay (up to 3 s) then runs out.
		player.transform.position = new Vector3(0, 1, 0);
		// 4.5 s covers the camera's return, the rest of the start delay and at least one 0.5 s
		// interval.
		EngineHost.Run(4.5f);
		Assert.True(Count<LavaballController>() > 0);
		TestGame.NoErrors();
	}

	// The beam's box is laid between the two posts; the bars start off, and come on after offTime.
	[Fact]
	public void LaserBarsSpanTheirPostsAndSwitchOffAndOn()
	{
		TestGame.Fresh();
		GameObject bars = Make("LaserBars", new Vector3(-3, 0, 20));
		GameObject beam = Child(bars, "laserbars", Vector3.zero), box = Child(bars, "colliderTransform", Vector3.zero);
		beam.AddComponent(typeof(Renderer));
		// The posts lie 6 apart along x, so the beam box gets size.x 6 and, centred between them
		// at world x = 0, spans -3 to 3: a point at x = 2.8 is inside it, but one 2.8 off along z
		// is not.
		Child(bars, "laserbars1", new Vector3(6, 0, 0));
		Child(bars, "laserbars2", Vector3.zero);
		BoxCollider col = (BoxCollider)box.AddComponent(typeof(BoxCollider));
		col.isTrigger = true;
		LaserBarController ctrl = (LaserBarController)bars.AddComponent(typeof(LaserBarController));
		EngineHost.Step(0.02f);
		Assert.False(ctrl.on || col.enabled || beam.renderer.enabled);

		ctrl.onTime = 6;	// its random on time (0 to 19 s), fixed here
		EngineHost.Run(2.1f);
		Assert.True(ctrl.on && col.enabled && beam.renderer.enabled);
		Assert.Equal(6f, col.size.x);
		Assert.Contains(col, Physics.OverlapSphere(new Vector3(2.8f, 0, 20), 0.1f));
		Assert.DoesNotContain(col, Physics.OverlapSphere(new Vector3(0, 0, 22.8f), 0.1f));
	}

	[Fact]
	public void LaserBridgeHoldsThePlayerWhileOnAndDropsItWhenOff()
	{
		GameObject player = Level();
		GameObject bridge = Make("LaserBridge", new Vector3(0, 4, 0));
		Child(bridge, "laserbars", Vector3.zero).AddComponent(typeof(Renderer));
		BoxCollider floor = (BoxCollider)Child(bridge, "colliderTransform", Vector3.zero).AddComponent(typeof(BoxCollider));
		// The floor box spans local y -1 to 0, so its top is at the bridge's y = 4, where the
		// player is placed.
		floor.center = new Vector3(0, -0.5f, 0);
		floor.size = new Vector3(4, 1, 4);
		LaserBridgeController ctrl = (LaserBridgeController)bridge.AddComponent(typeof(LaserBridgeController));
		// Starting off, the bridge must switch on within 1 s and hold the player at y = 4; 5.5 s
		// later it is off with its floor disabled, and the player has fallen below 2.
		ctrl.on = false;
		player.transform.position = new Vector3(0, 4, 0);
		EngineHost.Run(1f);
		Assert.True(ctrl.on);
		Assert.Equal(4f, player.transform.position.y, 2);
		EngineHost.Run(5.5f);
		Assert.False(ctrl.on || floor.enabled);
		Assert.True(player.transform.position.y < 2);
		TestGame.NoErrors();
	}

	[Fact]
	public void WreckingBallHangsStillUntilThePlayerComesNearThenSwingsThroughIt()
	{
		GameObject player = Level();
		GameObject pivot = Make("WreckingBall", new Vector3(0, 16, 100), typeof(WreakingballController));
		// The ball hangs 15 below a pivot at y = 16, so the bottom of its arc is at y = 1, the
		// player's height.
		GameObject ball = Child(pivot, "Ball", new Vector3(0, -15, 0));
		((SphereCollider)ball.AddComponent(typeof(SphereCollider))).radius = 1.5f;
		ball.collider.isTrigger = true;
		ball.AddComponent(typeof(WreakingBallCollider));
		WreakingballController ctrl = (WreakingballController)pivot.GetComponent(typeof(WreakingballController));
		EngineHost.Run(0.5f);
		Assert.False(ctrl.swinging);
		// At rest the arm is held out sideways: the ball sits 15 along +x at the pivot's height,
		// not below it.
		Assert.True(Vector3.Distance(new Vector3(15, 16, 100), ball.transform.position) < 0.01f, "ball at " + ball.transform.position);

		player.transform.position = new Vector3(0, 1, 100);
		EngineHost.Run(1.5f);
		Assert.True(ctrl.curAngle < 0);
		Assert.True(Stats(player).dead);
	}

	[Fact]
	public void UpWooshThrowsCharactersUpButNotOtherBodies()
	{
		GameObject player = Level();
		GameObject woosh = Make("UpWoosh", Vector3.zero, typeof(BoxCollider), typeof(UpWooshController));
		((BoxCollider)woosh.collider).size = new Vector3(10, 2, 10);
		woosh.collider.isTrigger = true;
		// The crate at x = 3 lies inside the 10 x 2 x 10 trigger just like the player, yet in two
		// steps only the player is thrown above y = 20.
		GameObject crate = Make("Crate", new Vector3(3, 0, 0), typeof(BoxCollider), typeof(Rigidbody));
		EngineHost.Run(0.04f);
		Assert.True(player.transform.position.y > 20);
		Assert.True(crate.transform.position.y < 0.1f);
	}

	[Fact]
	public void WindWallRisesAndLowersOnMessages()
	{
		TestGame.Fresh();
		GameObject wall = Make("WindWall", Vector3.zero);
		WindWallController ctrl = (WindWallController)wall.AddComponent(typeof(WindWallController));
		ctrl.upPosition = new Vector3(0, 10, 50);
		ctrl.downPosition = new Vector3(0, -10, 50);
		// One step puts the wall at downPosition; each message then moves it the 20 units to the
		// other end within 2 s.
		EngineHost.Step(0.02f);
		Assert.Equal(ctrl.downPosition, wall.transform.position);
		GameObject.Find("WindWall").SendMessage("MoveUp");
		EngineHost.Run(2f);
		Assert.True(Vector3.Distance(ctrl.upPosition, wall.transform.position) < 0.1f);
		GameObject.Find("WindWall").SendMessage("MoveDown");
		EngineHost.Run(2f);
		Assert.True(Vector3.Distance(ctrl.downPosition, wall.transform.position) < 0.1f);
	}
}
