using UnityEngine;
using Xunit;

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
}
