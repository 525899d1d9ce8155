using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Issue 12: this process hosts through the lobby; clients are play/ processes (--join) joining it over loopback.
// Issue 16: multiplayer is bought first (the billing stand-in pays only a test's own call), in a save that the
// play/ processes read from their home folder.
public class MultiplayerTests : IDisposable
{
	const float Dt = 0.05f;
	readonly List<Process> clients = new List<Process>();
	readonly int port;
	readonly string home = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));

	public MultiplayerTests()
	{
		TestGame.Fresh();
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("GAME_PORT", port.ToString());
		Directory.CreateDirectory(home);
		EngineHost.SetPrefsFile(Path.Combine(home, ".game.prefs"));
		MultiplayerScenes.Register();
	}

	// Buys multiplayer through the store, then hosts as play/ --host does.
	void Host()
	{
		PlayerDataTests.Buy("multiplayer", true);
		EngineHost.Step(Dt);
		Assert.True(Program.OpenLobby(true));
		EngineHost.Step(Dt);
		Assert.Equal(NetworkPeerType.Server, Network.peerType);
	}

	public void Dispose()
	{
		foreach (Process p in clients)
		{
			if (!p.HasExited) p.Kill();
			p.Dispose();
		}
		Environment.SetEnvironmentVariable("GAME_PORT", null);
		GameManager.SetMultiplayer(false);
		EngineHost.Reset();
		Directory.Delete(home, true);
	}

	// A click at a GUI point (y down), as the lobby's buttons read it.
	static void Click(float x, float y)
	{
		Vector2 at = new Vector2(x, Screen.height - y);
		EngineHost.SetMouse(at, true);
		EngineHost.Step(Dt);
		EngineHost.SetMouse(at, false);
		EngineHost.Step(Dt);
	}

	// NetworkLevelLoad's first world button (construction), halved on the 480-wide screen.
	static void PickConstructionWorld() { Click(125, 150); }

	// A play/ process (joining this host unless told otherwise) with this test's home folder; its output lines are
	// collected as they come.
	ConcurrentQueue<string> Join(string how = "--join")
	{
		var lines = new ConcurrentQueue<string>();
		var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet",
			"\"" + Path.Combine(AppContext.BaseDirectory, "play.dll") + "\" " + how + " --seconds 60");
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		start.Environment["GAME_PORT"] = port.ToString();
		start.Environment["HOME"] = home;
		Process p = Process.Start(start);
		p.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Enqueue(e.Data); };
		p.ErrorDataReceived += (s, e) => {};
		p.BeginOutputReadLine();
		p.BeginErrorReadLine();
		clients.Add(p);
		return lines;
	}

	// Steps this peer (while the others run on their own) until done, or fails after some seconds.
	static void Until(Func<bool> done, string what)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.Elapsed.TotalSeconds < 30, "timed out waiting for " + what);
			EngineHost.Step(Dt);
			Thread.Sleep(5);
		}
	}

	static bool Saw(ConcurrentQueue<string> lines, Func<string, bool> what) { return lines.Any(what); }

	static string Last(ConcurrentQueue<string> lines) { return lines.Last(l => l.StartsWith("seen: ")); }

	static int Count(string line, string part) { return line.Split(' ').Count(w => w.StartsWith(part)); }

	[Fact]
	public void HostAndClientPlayTheSameWorldAndItsZombieWave()
	{
		Host();
		ConcurrentQueue<string> client = Join();
		Until(() => Saw(client, l => l == "peer: Client"), "the client to connect");
		PickConstructionWorld();

		Until(() => GameObject.Find("NetworkPlayer(Clone)Remote") != null, "the client's player on the host");
		GameObject mine = GameObject.Find("NetworkPlayer(Clone)"), theirs = GameObject.Find("NetworkPlayer(Clone)Remote");
		Assert.True(mine.networkView.isMine);
		Assert.False(theirs.networkView.isMine);
		Assert.False(((PlayerStats)theirs.GetComponent(typeof(PlayerStats))).enabled);
		Until(() => ((PlayerControl)mine.GetComponent(typeof(PlayerControl))).enabled, "the host's controls");

		// The host's player moves; the client's copy follows the state the host sends.
		mine.transform.position = new Vector3(6, 1, 6);
		Until(() => Saw(client, l => l.Contains("NetworkPlayer(Clone)Remote@6,6")), "the host's player to move on the client");

		// The wave: each zombie is made by the peer whose spawn timer runs out first (EnemyAdded resets the others').
		Until(() => GameObject.FindGameObjectsWithTag("Enemy").Length > 0 && Saw(client, l => l.Contains("NetworkZombie")), "a zombie wave on both");
		foreach (GameObject z in GameObject.FindGameObjectsWithTag("Enemy"))
			Assert.Equal(z.networkView.isMine, ((ZombieLocalController)z.GetComponent(typeof(ZombieLocalController))).enabled);

		// A zombie of the host's dies there and on the client, and the host's Network.Destroy removes it everywhere.
		((MultiplayerLevelManager)GameObject.Find("MultiplayerLevelManager").GetComponent(typeof(MultiplayerLevelManager))).Spawn();
		GameObject[] hosts = GameObject.FindGameObjectsWithTag("Enemy").Where(z => z.networkView.isMine).ToArray();
		Until(() => Count(Last(client), "NetworkZombie(Clone)Remote") >= hosts.Length, "the host's zombies on the client");
		// Their Start (which resets ZombieSync.dead) must have run on the client, as it has long before a real kill.
		Stopwatch started = Stopwatch.StartNew();
		Until(() => started.Elapsed.TotalSeconds > 0.5, "the zombies to start on both");
		GameObject zombie = hosts[0];
		((EnemyStats)zombie.GetComponent(typeof(EnemyStats))).GotHit(1000);
		Until(() => Saw(client, l => l.Contains("NetworkZombie(Clone)Remote dead")), "the zombie to die on the client");
		Until(() => zombie == null, "the dead zombie to be destroyed");
		Until(() => !Last(client).Contains("Remote dead"), "the dead zombie to go on the client");
	}

	[Fact]
	public void LateJoinersGetTheBufferedWorldButNotALeaversPlayer()
	{
		Host();
		PickConstructionWorld();
		Until(() => GameObject.Find("NetworkPlayer(Clone)") != null, "the host's player");

		ConcurrentQueue<string> first = Join();
		Until(() => GameObject.Find("NetworkPlayer(Clone)Remote") != null, "the late joiner's player on the host");
		Until(() => Saw(first, l => l.Contains("NetworkPlayer(Clone)Remote@")), "the host's player on the late joiner");
		Assert.Contains("Loading level construction with prefix 1", first);

		// The leaver's player goes, and its buffered instantiation with it (Instantiate.OnPlayerDisconnected).
		clients[0].Kill();
		Until(() => GameObject.Find("NetworkPlayer(Clone)Remote") == null, "the leaver's player to go");

		ConcurrentQueue<string> second = Join();
		Until(() => Saw(second, l => l.Contains("NetworkPlayer(Clone)Remote@")), "the host's player on the second joiner");
		EngineHost.Run(10 * Dt, Dt);
		Assert.All(second.Where(l => l.StartsWith("seen: ")), l => Assert.True(Count(l, "NetworkPlayer(Clone)Remote") <= 1, l));

		// The host leaves: the client is told (OnDisconnectedFromServer).
		Network.Disconnect();
		Until(() => Saw(second, l => l == "peer: Disconnected"), "the client to see the host go");
	}

	// Issue 16: nothing bought, so play/ --host ends with one line and hosts nothing.
	[Fact]
	public void OnAFreshSaveHostingIsLockedUntilBought()
	{
		ConcurrentQueue<string> host = Join("--host");
		Assert.True(clients[0].WaitForExit(30000));
		clients[0].WaitForExit(); // and its output is all read

		Assert.Equal(new[] { "Multiplayer is locked until it is bought in the store." }, host);
	}

	// Issue 20: the host's player moving right while aiming ahead strafes, and while aiming left backs up.
	[Fact]
	public void NetworkedPlayerStrafesAndBacksUpAcrossItsAim()
	{
		Host();
		PickConstructionWorld();
		Until(() => GameObject.Find("NetworkPlayer(Clone)") != null, "the host's player");
		GameObject mine = GameObject.Find("NetworkPlayer(Clone)");
		Until(() => ((PlayerControl)mine.GetComponent(typeof(PlayerControl))).enabled, "the host's controls");
		NetworkedPlayerAnimationController clips = mine.GetComponent<NetworkedPlayerAnimationController>();
		EngineHost.SetTouch(0, Program.PadPoint("leftPad", new Vector2(1, 0)));
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(0, 1)));
		EngineHost.Run(0.5f, Dt);
		Assert.Equal("walk_right", clips.activeMoveAnimation);
		EngineHost.SetTouch(1, Program.PadPoint("rightPad", new Vector2(-1, 0)));
		EngineHost.Run(0.5f, Dt);
		Assert.Equal("back_up", clips.activeMoveAnimation);
		Assert.True(mine.animation.IsPlaying("back_up"));
	}

	// Issue 20: each spawn counts once on the host (through EnemyAdded), so a wave is 10 + 5 * level zombies; issue 26:
	// the level advances once the wave is spawned and its zombies are gone, on the host only, so a late joiner, whose
	// level 1 wave of 15 runs out first, does not send the host back to the start of its wave.
	[Fact]
	public void HostsWaveLastsTenPlusFivePerLevelSpawns()
	{
		Host();
		PickConstructionWorld();
		Until(() => GameObject.Find("NetworkPlayer(Clone)") != null, "the world");
		MultiplayerLevelManager levels = (MultiplayerLevelManager)GameObject.Find("MultiplayerLevelManager").GetComponent(typeof(MultiplayerLevelManager));
		int level = levels.levelNumber;
		for (int i = 0; i < 10 + 5 * level; i++)
			levels.Spawn();
		Assert.Equal(0, levels.totalEnemies);
		EngineHost.Run(levels.spawnRate + Dt, Dt);
		Assert.Equal(level, levels.levelNumber);
		foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Enemy"))
			UnityEngine.Object.DestroyImmediate(zombie);
		EngineHost.Run(levels.spawnRate + Dt, Dt);
		Assert.Equal(level + 1, levels.levelNumber);

		ConcurrentQueue<string> client = Join();
		Until(() => Saw(client, l => l.Contains("NetworkPlayer(Clone)Remote@")), "the host's player on the late joiner");
		for (int i = 0; i < 10 + 5 * (level + 1); i++)
			levels.Spawn();
		Until(() => client.Count(l => l == "RemoteEnemyAdded") >= 10 + 5 * (level + 1), "the joiner to count the spawns");
		Stopwatch answered = Stopwatch.StartNew();
		Until(() => answered.Elapsed.TotalSeconds > 0.5, "any answer from the joiner");
		Assert.Equal(level + 1, levels.levelNumber);
		Assert.Equal(0, levels.totalEnemies);
	}

	// Issue 19: a power orb the host's player touches gives it a new primary power, whose icon goes on the right pad.
	[Fact]
	public void APowerOrbSetsTheNewPowersPadIcon()
	{
		Host();
		PickConstructionWorld();
		Until(() => GameObject.Find("NetworkPlayer(Clone)") != null, "the host's player");
		GameObject mine = GameObject.Find("NetworkPlayer(Clone)");
		PlayerAttackController attack = (PlayerAttackController)mine.GetComponent(typeof(PlayerAttackController));
		Until(() => attack.enabled && attack.attackBttn != null, "the host's powers");
		EngineHost.Run(2 * Dt, Dt);
		GUITexture pad = (GUITexture)attack.attackBttn.GetComponent(typeof(GUITexture));
		pad.texture = null;
		Network.Instantiate(Resources.Load("Network/PrimaryOrb"), mine.transform.position, Quaternion.identity, 1);
		EngineHost.Run(4 * Dt, Dt);
		Assert.Empty(GameObject.FindObjectsOfType(typeof(MultiplaterPowerOrbController)));
		Assert.Equal(attack.primaryAttack.buttonTextureName, pad.texture.name);
		TestGame.NoExceptions();
	}
}
