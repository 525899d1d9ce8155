/*
 * Runs MarketingManager and AdPopup on one GameObject against a local AdServer.Server, with the
 * user id kept under the SBID key in PlayerPrefs. xUnit builds a new AdTests for every test, so
 * each test gets a fresh engine, its own temporary prefs file and its own server, and Dispose
 * tears all three down. A test launches the object, steps frames until the expected answer has
 * arrived, then compares the server's request log, the popup's state and the stored SBID.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Issue 13: MarketingManager and AdPopup against the ad server stand-in, started here on a free loopback port.
public class AdTests : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly AdServer.Server server;

	public AdTests()
	{
		EngineHost.Reset();
		EngineHost.SetPrefsFile(prefs);
		// Binding port 0 makes the OS pick a free port; the listener is stopped at once so the
		// server can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		Environment.SetEnvironmentVariable("AD_SERVER", "127.0.0.1:" + port);
		server = new AdServer.Server(port, Path.Combine(AppContext.BaseDirectory, "ads.txt"));
	}

	public void Dispose()
	{
		server.Stop();
		// Clears AD_SERVER so the address of a stopped server does not carry into later tests in
		// the same process.
		Environment.SetEnvironmentVariable("AD_SERVER", null);
		EngineHost.Reset();
		File.Delete(prefs);
	}

	// Frames until done() (the answers come over real HTTP) or a few seconds have passed, then a few more.
	static void StepUntil(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Gives up after 5 s without failing; the assertions after the launch then report what was
		// missing.
		while (!done() && clock.ElapsedMilliseconds < 5000)
		{
			EngineHost.Step(0.02f);
			Thread.Sleep(1);
		}
		EngineHost.Run(0.2f);
	}

	// A start of the game: the object holding MarketingManager and AdPopup.
	static AdPopup Launch(Func<AdPopup, bool> done)
	{
		GameObject go = new GameObject("Marketing");
		go.AddComponent<MarketingManager>();
		AdPopup popup = go.AddComponent<AdPopup>();
		StepUntil(() => done(popup));
		return popup;
	}

	[Fact]
	public void FirstStartLogsTheUserAndTheNextStartShowsAnAd()
	{
		AdPopup popup = Launch(p => PlayerPrefs.GetInt("SBID") > 0);
		Assert.Equal(new[] { "LogUser device " + iPhoneSettings.uniqueIdentifier + " game 31 type 1 -> user 1" }, server.Log);
		Assert.False(popup.enabled);

		EngineHost.Reset();
		EngineHost.SetPrefsFile(prefs);
		popup = Launch(p => p.adImage != null);
		Assert.True(popup.enabled);
		Assert.Equal("Outrun the horde in our new free game. Have a look?", popup.addText);
		Assert.Equal(new[] { 320, 100 }, new[] { ((Texture2D)popup.adImage).width, ((Texture2D)popup.adImage).height });
		Assert.Equal("GetAd user 1 game 31 -> ad 1", server.Log.Last());
	}

	[Theory]
	[InlineData(0.70f, "2")]
	[InlineData(0.90f, "1")]
	public void YesOpensTheLinkAndAnswers2_NoAnswers1(float buttonAt, string response)
	{
		PlayerPrefs.SetInt("SBID", 4);
		AdPopup popup = Launch(p => p.adImage != null);
		// GUI y runs down from the window top and screen y up from the bottom: with windowRect y
		// 100, height 200 and buttonAt 0.70, the click sits at GUI y 240, so the mouse y is
		// Screen.height minus 240.
		Vector2 click = new Vector2(popup.windowRect.x + popup.windowRect.width / 2, Screen.height - (popup.windowRect.y + popup.windowRect.height * buttonAt));
		EngineHost.SetMouse(click, true);
		StepUntil(() => server.Log.Last().StartsWith("RespondToAd"));
		Assert.False(popup.enabled);
		Assert.Equal("RespondToAd user 4 game 31 ad 1 response " + response, server.Log.Last());
		Assert.Equal(response == "2" ? new[] { "http://www.example.com/apps/zombie-run" } : new string[0], EngineHost.OpenedUrls);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(4)]
	public void UnreachableServerPrintsTheErrorAndShowsNothing(int sbid)
	{
		server.Stop();
		PlayerPrefs.SetInt("SBID", sbid);
		AdPopup popup = Launch(p => EngineHost.Logged.Any(l => l.StartsWith("Error downloading: ")));
		// The prefix is 19 characters long, so the length check requires some error text after it.
		Assert.Contains(EngineHost.Logged, l => l.StartsWith("Error downloading: ") && l.Length > 19);
		Assert.False(popup.enabled);
		Assert.Null(popup.adImage);
		Assert.Equal(sbid, PlayerPrefs.GetInt("SBID"));
	}
}
