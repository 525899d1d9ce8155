using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// A second peer for the multiplayer tests: opens the lobby, presses Join (the host at GAME_HOST:GAME_PORT, this
/// machine by default) and plays on, printing "peer: ..." when it connects or leaves and "seen: ..." whenever the
/// players or enemies it sees change, until the host goes away or the given seconds (default 60) have passed.
/// </summary>
internal static class Peer
{
	const float Step = 0.05f;

	public static void Main(string[] args)
	{
		double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 60;
		EngineHost.Reset();
		MultiplayerScenes.Register();
		Application.LoadLevel("MultiplayerLobby");
		EngineHost.Step(Step);
		EngineHost.Step(Step);
		// UDPConnectionGUI's Join button, in screen coordinates (y up).
		Vector2 join = new Vector2(110, Screen.height - 95);
		EngineHost.SetMouse(join, true);
		EngineHost.Step(Step);
		EngineHost.SetMouse(join, false);

		NetworkPeerType peer = Network.peerType;
		string seen = null;
		Stopwatch clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			EngineHost.Step(Step);
			if (Network.peerType != peer)
			{
				peer = Network.peerType;
				Console.WriteLine("peer: " + peer);
				if (peer == NetworkPeerType.Disconnected) break;
			}
			string now = Seen();
			if (now != seen)
				Console.WriteLine("seen: " + (seen = now));
			Thread.Sleep(5);
		}
	}

	// The players (with where they stand, x and z in whole units) and the zombies (dead ones marked).
	static string Seen()
	{
		var players = GameObject.FindGameObjectsWithTag("Player")
			.Select(p => p.name + "@" + Math.Round(p.transform.position.x) + "," + Math.Round(p.transform.position.z));
		var enemies = GameObject.FindGameObjectsWithTag("Enemy")
			.Select(e => e.name + (((ZombieSync)e.GetComponent(typeof(ZombieSync))).dead ? " dead" : ""));
		return string.Join(" ", players.OrderBy(s => s, StringComparer.Ordinal)) + " | " + string.Join(" ", enemies.OrderBy(s => s, StringComparer.Ordinal));
	}
}
