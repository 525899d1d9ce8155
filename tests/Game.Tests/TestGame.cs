using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: a fresh engine, and Level 1 loaded through play/'s scene builder.
/// </summary>
public static class TestGame
{
	public static void Fresh()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		// A new start of the game: no multiplayer flag left from an earlier test.
		GameManager.SetMultiplayer(false);
	}

	// Loads Level 1 as play/ does and steps until its loading wait is over; returns the player. Unless asked for
	// the tutorial (progress 1, a new game) it is a replay, so the level's tutorials do not pause it.
	public static GameObject Level1(float seconds = 3.5f, int progress = 2)
	{
		Fresh();
		PlayerPrefs.SetInt("progress", progress);
		EngineHost.RegisterScene("Level1", Level1Scene.Build);
		Application.LoadLevel("Level1");
		EngineHost.Run(seconds, 0.02f);
		return GameObject.FindGameObjectWithTag("Player");
	}

	// No script threw: the engine catches exceptions in scripts and logs them.
	public static void NoExceptions()
	{
		Assert.DoesNotContain(EngineHost.Logged, line => line.Contains("Exception"));
	}

	// No script threw and no message went without a receiver.
	public static void NoErrors()
	{
		Assert.DoesNotContain(EngineHost.Logged, line => line.Contains("Exception") || line.Contains("no receiver"));
	}
}
