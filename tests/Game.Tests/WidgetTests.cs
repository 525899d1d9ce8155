/*
 * Checks HUD and transition scripts against the simulated screen size, clock and mouse: screen
 * fitting, fades, a notification dialog, the boss health bar and title, and a scrolling material.
 * Texture makes a bare GUITexture, while Spawn and Gui load prefabs and reach their child
 * textures. Each test steps time before reading insets, alphas or texture offsets.
 */
using UnityEngine;
using Xunit;

public class WidgetTests
{
	static GUITexture Texture(string name, Rect inset)
	{
		GUITexture gui = new GameObject(name).AddComponent<GUITexture>();
		// Viewport units: this is the screen centre, from which pixelInset is measured.
		gui.transform.position = new Vector3(0.5f, 0.5f, 0);
		gui.pixelInset = inset;
		return gui;
	}

	static GameObject Spawn(string path) { return (GameObject)Object.Instantiate(Resources.Load(path), new Vector3(0.5f, 0.5f, 1), Quaternion.identity); }
	static GUITexture Gui(GameObject go, string child) { return (GUITexture)go.transform.Find(child).GetComponent(typeof(GUITexture)); }

	// The loading screen's background fills the screen; its 1024 foreground is halved below 960 wide.
	[Theory]
	[InlineData(480, 320, 512f)]
	[InlineData(960, 640, 1024f)]
	public void LoadingScreenFitsTheScreen(int w, int h, float size)
	{
		TestGame.Fresh();
		EngineHost.SetScreen(w, h);
		GameObject screen = Spawn("Transitions/LoadingScreenStart");
		EngineHost.Step(0.02f);
		// At 480x320 the background is (-240, -160, 480, 320), and the 512 foreground square
		// starts at (-256, -256).
		Assert.Equal(new Rect(-w / 2, -h / 2, w, h), screen.guiTexture.pixelInset);
		Assert.Equal(new Rect(-size / 2, -size / 2, size, size), Gui(screen, "Foreground").pixelInset);
	}

	// The end screen fades in and stays; the start screen fades out and goes.
	[Fact]
	public void FadeInOutControllerFadesInOrOutAndGoes()
	{
		TestGame.Fresh();
		GameObject start = Spawn("Transitions/LoadingScreenStart"), end = Spawn("Transitions/LoadingScreenEnd");
		FadeInOutController fadeIn = (FadeInOutController)end.GetComponent(typeof(FadeInOutController));
		FadeInOutController fadeOut = (FadeInOutController)start.GetComponent(typeof(FadeInOutController));
		EngineHost.Run(1f);
		// Alpha moves by fadeSpeed a second, up from 0 at the end screen and down from 1 at the
		// start screen.
		Assert.Equal(fadeIn.fadeSpeed, fadeIn.gui.color.a, 3);
		Assert.Equal(1 - fadeOut.fadeSpeed, fadeOut.gui.color.a, 3);
		EngineHost.Run(1f / fadeOut.fadeSpeed);
		// The fade-in holds at 1 once full, and the faded-out start screen has destroyed itself.
		Assert.Equal(1f, fadeIn.gui.color.a);
		Assert.True(start == null);
	}

	[Fact]
	public void NotificationShowsItsMessageUntilOk()
	{
		TestGame.Fresh();
		GameObject notice = new GameObject("Notice");
		notice.AddComponent<Notification>();
		notice.SendMessage("SetTitle", "Saved");
		notice.SendMessage("SetMessage", "Progress kept");
		EngineHost.Step(0.02f);
		Assert.Contains("Saved", EngineHost.GuiShown);
		Assert.Contains("Progress kept", EngineHost.GuiShown);
		// The 320x240 window is centred at 480x320; OK is at (100, 160) in it, 120x60.
		EngineHost.SetMouse(new Vector2(100, 100), true);
		EngineHost.Run(0.04f);
		Assert.True(notice != null);
		// (240, 90) from the bottom is GUI (240, 230), inside OK; the button is up for one frame
		// so the next down is a fresh click.
		EngineHost.SetMouse(new Vector2(240, 320 - 230), false);
		EngineHost.Step(0.02f);
		EngineHost.SetMouse(new Vector2(240, 320 - 230), true);
		EngineHost.Run(0.04f);
		Assert.True(notice == null);
	}

	// Authored for 1000x640: positions follow each axis, the texture's height follows the width.
	[Fact]
	public void GUIResizerScalesToTheScreen()
	{
		TestGame.Fresh();
		EngineHost.SetScreen(2000, 640);
		GUITexture gui = Texture("Label", new Rect(10, 20, 30, 40));
		GUIText text = gui.gameObject.AddComponent<GUIText>();
		text.pixelOffset = new Vector2(5, 5);
		gui.gameObject.AddComponent<GUIResizer>();
		EngineHost.Step(0.02f);
		// x scales by 2 and y by 1: x 10 becomes 20, y stays 20, width and height double to 60 and
		// 80, and the text offset (5, 5) becomes (10, 5).
		Assert.Equal(new Rect(20, 20, 60, 80), gui.pixelInset);
		Assert.Equal(new Vector2(10, 5), text.pixelOffset);
	}

	// Only a screen wider than 960 (an iPad) gets the offset.
	[Theory]
	[InlineData(960, 10f)]
	[InlineData(1024, 15f)]
	public void GUIIPadOffsetOnlyMovesOnAnIPad(int width, float x)
	{
		TestGame.Fresh();
		EngineHost.SetScreen(width, 768);
		GUITexture gui = Texture("Button", new Rect(10, 20, 30, 40));
		// Added while inactive so iPadOffset is set before reactivation applies it, with no frame
		// stepped; at 1024 wide, (10, 20) moves by (5, -5) to (15, 15).
		gui.gameObject.active = false;
		gui.gameObject.AddComponent<GUIIPadOffsetOnly>().iPadOffset = new Vector2(5, -5);
		gui.gameObject.active = true;
		Assert.Equal(new Rect(x, 30 - x, 30, 40), gui.pixelInset);
	}

	// The boss HUD's bar: its full width times the player's health fraction, never below 0.
	[Fact]
	public void PlayerHealthBarFollowsHealth()
	{
		PlayerStats stats = (PlayerStats)TestGame.Level1().GetComponent(typeof(PlayerStats));
		GUITexture gui = Gui(Spawn("BossHUD"), "HealthBar");
		float full = gui.pixelInset.width;
		EngineHost.Step(0.02f);
		stats.health = stats.maxHealth / 2;
		EngineHost.Step(0.02f);
		Assert.Equal(full * stats.health / stats.maxHealth, gui.pixelInset.width, 3);
		// Half health gives half the full width read before the first frame, within a pixel;
		// negative health then clamps it to 0.
		Assert.InRange(gui.pixelInset.width, full / 2, full / 2 + 1);
		stats.health = -50;
		EngineHost.Step(0.02f);
		Assert.Equal(0f, gui.pixelInset.width);
	}

	// The boss title: name fades in, the power a second later, both fade out after 3 s, gone 6 s later.
	[Fact]
	public void BossTitleFadesNameThenPowerThenGoes()
	{
		TestGame.Fresh();
		GameObject title = Spawn("Boss/BossTitle");
		GUITexture name = Gui(title, "Name"), power = Gui(title, "Power");
		// At 0.9 s only the name shows, at 2.1 s the power shows too, and at 5.2 s neither does;
		// the title still exists at 9.9 s and is destroyed by 10.1 s.
		EngineHost.Run(0.9f);
		Assert.True(name.color.a > 0);
		Assert.Equal(0f, power.color.a);
		EngineHost.Run(1.2f);
		Assert.True(power.color.a > 0);
		EngineHost.Run(3.1f);
		Assert.Equal(0f, name.color.a + power.color.a);
		EngineHost.Run(4.7f);
		Assert.True(title != null);
		EngineHost.Run(0.2f);
		Assert.True(title == null);
	}

	[Fact]
	public void ScrollingTextureScrollsUntilStopped()
	{
		TestGame.Fresh();
		Renderer renderer = new GameObject("Belt").AddComponent<Renderer>();
		renderer.materials = new[] { new Material(), new Material(), new Material() };
		ScrollingTexture scroll = renderer.gameObject.AddComponent<ScrollingTexture>();
		EngineHost.Run(1f);
		// Only the third material scrolls, x falling 2 a second: -2 after 1 s, held there while
		// stopped, then -3 after 0.5 s more.
		Assert.Equal(-2f, renderer.materials[2].GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(Vector2.zero, renderer.materials[0].GetTextureOffset("_MainTex"));
		renderer.SendMessage("StopAnimating");
		EngineHost.Run(1f);
		Assert.Equal(-2f, renderer.materials[2].GetTextureOffset("_MainTex").x, 3);
		renderer.SendMessage("StartAnimating");
		EngineHost.Run(0.5f);
		Assert.Equal(-3f, renderer.materials[2].GetTextureOffset("_MainTex").x, 3);
	}
}
