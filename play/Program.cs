using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays Level 1 in the terminal: keys become the touches the pads and buttons read, and a status line
/// is printed each second. `--seconds N` runs without a terminal for N seconds. `--host` and `--join`
/// open the multiplayer lobby instead, once multiplayer is bought, and press its Host or Join button.
/// </summary>
public static class Program
{
	const float Step = 1f / 30f;
	const float HoldSeconds = 0.3f;

	public static void Main(string[] args)
	{
		float seconds = -1;
		int at = Array.IndexOf(args, "--seconds");
		if (at >= 0)
			seconds = float.Parse(args[at + 1], System.Globalization.CultureInfo.InvariantCulture);
		bool keys = seconds < 0 && !Console.IsInputRedirected;
		bool host = Array.IndexOf(args, "--host") >= 0, join = Array.IndexOf(args, "--join") >= 0;

		EngineHost.Reset();
		EngineHost.SetPrefsFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game.prefs"));
		EngineHost.RegisterScene("Level1", Level1Scene.Build);
		MultiplayerScenes.Register();
		if (host || join)
		{
			if (!OpenLobby(host))
			{
				Console.WriteLine("Multiplayer is locked until it is bought in the store.");
				return;
			}
		}
		else
			Application.LoadLevel("Level1");
		if (keys)
			Console.WriteLine("w a s d move, i j k l attack, e defense, q special, p pause, c continue, 1 2 3 world (host), x quit");

		Vector2 move = Vector2.zero, aim = Vector2.zero;
		float moveHeld = 0, aimHeld = 0, defenseHeld = 0, specialHeld = 0, pauseHeld = 0, continueHeld = 0, nextStatus = 1;
		Stopwatch clock = Stopwatch.StartNew();
		double elapsed = 0;
		NetworkPeerType peer = Network.peerType;
		string seen = null, scene = null;
		while (seconds < 0 || elapsed < seconds)
		{
			while (keys && Console.KeyAvailable)
			{
				char c = char.ToLowerInvariant(Console.ReadKey(true).KeyChar);
				switch (c)
				{
					case 'w': move = new Vector2(0, 1); moveHeld = HoldSeconds; break;
					case 's': move = new Vector2(0, -1); moveHeld = HoldSeconds; break;
					case 'a': move = new Vector2(-1, 0); moveHeld = HoldSeconds; break;
					case 'd': move = new Vector2(1, 0); moveHeld = HoldSeconds; break;
					case 'i': aim = new Vector2(0, 1); aimHeld = HoldSeconds; break;
					case 'k': aim = new Vector2(0, -1); aimHeld = HoldSeconds; break;
					case 'j': aim = new Vector2(-1, 0); aimHeld = HoldSeconds; break;
					case 'l': aim = new Vector2(1, 0); aimHeld = HoldSeconds; break;
					case 'e': defenseHeld = HoldSeconds; break;
					case 'q': specialHeld = HoldSeconds; break;
					case 'p': pauseHeld = 0.1f; break;
					case 'c': continueHeld = 0.1f; break;
					case '1': case '2': case '3':
						// NetworkLevelLoad's world buttons, as laid out on a 480-wide screen.
						Click(new Vector2(125 + 100 * (c - '1'), 150));
						break;
					case 'x': return;
				}
			}
			EngineHost.SetTouch(0, moveHeld > 0 ? PadPoint("leftPad", move) : (Vector2?)null);
			EngineHost.SetTouch(1, aimHeld > 0 ? PadPoint("rightPad", aim) : (Vector2?)null);
			EngineHost.SetTouch(2, defenseHeld > 0 ? PadPoint("DefenseButton", Vector2.zero) : (Vector2?)null);
			EngineHost.SetTouch(3, specialHeld > 0 ? PadPoint("SpecialButton", Vector2.zero) : (Vector2?)null);
			EngineHost.SetTouch(4, pauseHeld > 0 ? PadPoint("PauseButton", Vector2.zero) : (Vector2?)null);
			EngineHost.SetTouch(5, continueHeld > 0 ? PadPoint("ContinueButton", Vector2.zero) : (Vector2?)null);
			EngineHost.Step(Step);
			moveHeld -= Step; aimHeld -= Step; defenseHeld -= Step; specialHeld -= Step; pauseHeld -= Step; continueHeld -= Step;

			elapsed += Step;
			if (Application.loadedLevelName != scene)
				Console.WriteLine("scene: " + (scene = Application.loadedLevelName));
			if (elapsed >= nextStatus)
			{
				nextStatus += 1;
				PrintStatus(elapsed);
			}
			if (host || join)
			{
				if (Network.peerType != peer)
				{
					peer = Network.peerType;
					Console.WriteLine("peer: " + peer);
					if (peer == NetworkPeerType.Disconnected) return;
				}
				string now = Seen();
				if (now != seen)
					Console.WriteLine("seen: " + (seen = now));
			}
			double wait = elapsed - clock.Elapsed.TotalSeconds;
			if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
	}

	// As the main menu's multiplayer button, only once multiplayer is bought: the lobby, and its Host or Join button.
	public static bool OpenLobby(bool host)
	{
		if (!PlayerData.multiplayerUnlocked)
			return false;
		Application.LoadLevel("MultiplayerLobby");
		EngineHost.Step(Step);
		EngineHost.Step(Step);
		// UDPConnectionGUI's Host and Join buttons.
		Click(new Vector2(110, host ? 35 : 95));
		return true;
	}

	// A mouse click at a GUI point (y down from the top of the screen).
	static void Click(Vector2 guiPoint)
	{
		Vector2 at = new Vector2(guiPoint.x, Screen.height - guiPoint.y);
		EngineHost.SetMouse(at, true);
		EngineHost.Step(Step);
		EngineHost.SetMouse(at, false);
	}

	// The players (with where they stand, x and z in whole units) and the zombies (dead ones marked).
	static string Seen()
	{
		var players = GameObject.FindGameObjectsWithTag("Player")
			.Select(p => p.name + "@" + Math.Round(p.transform.position.x) + "," + Math.Round(p.transform.position.z));
		var enemies = GameObject.FindGameObjectsWithTag("Enemy")
			.Select(e => e.name + (((ZombieSync)e.GetComponent(typeof(ZombieSync))).dead ? " dead" : ""));
		return string.Join(" ", players.OrderBy(n => n, StringComparer.Ordinal)) + " | " + string.Join(" ", enemies.OrderBy(n => n, StringComparer.Ordinal));
	}

	// A screen point inside the named pad or button, pushed towards `direction` (each axis -1..1).
	public static Vector2 PadPoint(string name, Vector2 direction)
	{
		GameObject pad = GameObject.Find(name);
		if (pad == null)
			return new Vector2(-1000, -1000);
		GUITexture gui = pad.guiTexture;
		Vector3 p = pad.transform.position;
		Rect r = gui.pixelInset;
		float cx = p.x * Screen.width + r.x + r.width / 2, cy = p.y * Screen.height + r.y + r.height / 2;
		return new Vector2(cx + direction.x * r.width * 0.4f, cy + direction.y * r.height * 0.4f);
	}

	static void PrintStatus(double elapsed)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		string where = "none", health = "-";
		if (player != null)
		{
			Vector3 p = player.transform.position;
			where = string.Format("{0:0.0} {1:0.0} {2:0.0}", p.x, p.y, p.z);
			health = ((PlayerStats)player.GetComponent(typeof(PlayerStats))).health.ToString("0");
		}
		int enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
		Console.WriteLine("[{0:0}s] player {1} health {2} enemies {3} score {4}", elapsed, where, health, enemies, ScoreManager.currentScore);
	}
}
