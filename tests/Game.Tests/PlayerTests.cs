/*
 * Drives the player in a built Level 1 with simulated touches. It checks movement, clip choice,
 * footsteps, health-tinted fog and how each kind of camera tracks its target. Worlds come from
 * PowerTests.Level or TestGame.Fresh, and touch 0 works the left pad while touch 1 works the
 * right. Simulated time advances through EngineHost.Run or Step, and the assertions then read
 * transforms, animation state and render settings.
 */
using UnityEngine;
using Xunit;

// Issue 8: the player in Level 1 (PlayerControl, ChristianAnimationController, FootSteps, PlayerStats) and the cameras.
public class PlayerTests
{
	// Level 1 with its grunt gone, so nothing blocks or hits the player.
	static GameObject Player()
	{
		return PowerTests.Level(primaryPowers.electric).gameObject;
	}

	/// <summary>
	/// Passes only when the points are strictly closer than within; on unit directions a bound of
	/// 0.01 keeps them well under a degree apart.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within)
	{
		Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void LeftPadRunsThePlayerAwayFromTheCameraWithTheRunClipAndFootsteps()
	{
		GameObject player = Player();
		AudioSource steps = player.transform.Find("FootSteps").audio;
		Assert.False(steps.isPlaying);
		Assert.Equal("idle_c", player.animation.Internal_Current);
		Vector3 start = player.transform.position;
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
		EngineHost.Run(1f);
		// One second at the pad's top must carry the player over 20 units along +z and leave it
		// facing world forward, with movement having started the run clip and the footsteps.
		Assert.True(player.transform.position.z - start.z > 20, "at " + player.transform.position);
		Near(Vector3.forward, player.transform.forward, 0.01f);
		Assert.Equal("run_forward", player.animation.Internal_Current);
		Assert.True(steps.isPlaying);

		// Lifting the finger puts the pad back to its centre and the player stops.
		EngineHost.SetTouch(0, null);
		// The first half second allows for slowing down; only the next half second must drift
		// under 0.2 units.
		EngineHost.Run(0.5f);
		Assert.Equal(Vector2.zero, ((Joystick)GameObject.Find("leftPad").GetComponent(typeof(Joystick))).position);
		Vector3 stopped = player.transform.position;
		EngineHost.Run(0.5f);
		Assert.True((player.transform.position - stopped).magnitude < 0.2f);
		TestGame.NoExceptions();
	}

	// Aiming ahead on the right pad while moving sideways or back picks the strafe and back-up clips; moving ahead
	// runs forward again.
	[Theory]
	[InlineData(1, 0, "walk_right")]
	[InlineData(-1, 0, "walk_left")]
	[InlineData(0, -1, "back_up")]
	public void MovingAcrossTheAimPicksItsClip(float x, float y, string clip)
	{
		GameObject player = Player();
		ChristianAnimationController clips = player.GetComponent<ChristianAnimationController>();
		// Touch 0 moves and touch 1 aims ahead; e.g. moving (1, 0) against aim (0, 1) must give
		// walk_right.
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(x, y)));
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.5f);
		Assert.Equal(clip, clips.activeMoveAnimation);
		Assert.True(player.animation.IsPlaying(clip));
		// Moving the way it aims runs forward again.
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(0, 1)));
		EngineHost.Run(0.5f);
		Assert.Equal("run_forward", clips.activeMoveAnimation);
		EngineHost.SetTouch(0, null);
		EngineHost.SetTouch(1, null);
		EngineHost.Run(0.5f);
		Assert.Equal("idle_c", player.animation.Internal_Current);
	}

	[Fact]
	public void HealthRegeneratesAndTheFogTurnsRedAsItDrops()
	{
		GameObject player = Player();
		PlayerStats stats = player.GetComponent<PlayerStats>();
		Color normal = RenderSettings.fogColor;
		// One frame lets the hit reach the fog; colours are compared as strings, which round each
		// channel, so the lerped tint need not match to the last bit.
		stats.GotHit(60);
		EngineHost.Step(0.02f);
		Assert.Equal(Color.Lerp(normal, Color.red, 0.6f).ToString(), RenderSettings.fogColor.ToString());
		Assert.Equal(RenderSettings.fogColor, Camera.main.backgroundColor);
		Assert.Equal(120f, RenderSettings.fogEndDistance, 3);
		// Within 6.1 s regeneration restores full health, the fog's starting colour and its 300
		// end distance.
		EngineHost.Run(6.1f);
		Assert.Equal(stats.maxHealth, stats.health);
		Assert.Equal(normal, RenderSettings.fogColor);
		Assert.Equal(300f, RenderSettings.fogEndDistance);
	}

	[Fact]
	public void LevelCameraFollowsThePlayerAtItsOffset()
	{
		GameObject player = Player();
		Transform camera = Camera.main.transform;
		// The camera must hold this gap once the move and a second of settling are done.
		Vector3 offset = new Vector3(0f, 10.089986f, -14.49812f);
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(1, 0)));
		EngineHost.Run(1f);
		EngineHost.SetTouch(0, null);
		EngineHost.Run(1f);
		Assert.True(player.transform.position.x > 20);
		Near(player.transform.position + offset, camera.position, 0.2f);
		// It looks at a point 1.8 above the player's position, not at its feet.
		Near((player.transform.position + Vector3.up * 1.8f - camera.position).normalized, camera.forward, 0.01f);
	}

	// The boss fights' FreeLookCamera, the cutscenes' LookAtObject and multiplayer's OverheadCamera.
	[Fact]
	public void OtherCamerasFollowTheObjectsTheyLookUp()
	{
		TestGame.Fresh();
		new GameObject("Player").tag = "Player";
		GameObject boss = new GameObject("Boss");
		boss.tag = "Boss";
		boss.transform.position = new Vector3(0, 0, 20);
		Transform free = new GameObject("FreeLook").AddComponent<FreeLookCamera>().transform;
		GameObject seat = new GameObject("Seat"), target = new GameObject("Target");
		seat.transform.position = new Vector3(5, 5, 5);
		target.transform.position = new Vector3(0, 0, 10);
		LookAtObject look = new GameObject("Look").AddComponent<LookAtObject>();
		look.positionObject = seat;
		look.lookAtObject = target;
		OverheadCamera overhead = new GameObject("Overhead").AddComponent<OverheadCamera>();
		overhead.transform.position = new Vector3(0, 20, 0);
		EngineHost.Run(0.1f);
		// No NetworkPlayer(Clone) exists yet, so no player is found; the clone made next is picked
		// up during the following 2 s.
		Assert.Null(overhead.playerTransform);
		new GameObject("NetworkPlayer(Clone)").transform.position = new Vector3(10, 0, 10);
		EngineHost.Run(2f);

		// (0, 6, -10) plus (0, -4.2, 10) reaches (0, 1.8, 0), which is 1.8 above the Player left
		// at the origin.
		Near(new Vector3(0, 6, -10), free.position, 0.01f);
		Near(new Vector3(0, -4.2f, 10).normalized, free.forward, 0.01f);
		Assert.Equal(seat.transform.position, look.transform.position);
		// Target (0, 0, 10) minus seat (5, 5, 5) gives (-5, -5, 5).
		Near(new Vector3(-5, -5, 5).normalized, look.transform.forward, 0.01f);
		// From (0, 20, 0) to (10, 1.8, 10), which is 1.8 above the network player, the direction
		// is (10, -18.2, 10).
		Near(new Vector3(10, -18.2f, 10).normalized, overhead.transform.forward, 0.01f);
		TestGame.NoExceptions();
	}
}
