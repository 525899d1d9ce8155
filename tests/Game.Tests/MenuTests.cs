/*
 * Builds menu scenes by hand (the main menu, options, world map, level select and cutscenes) and
 * drives them with simulated taps, clicks and GUI clicks through the engine host. Helpers place
 * objects on the camera ray through a chosen screen point, so that a tap at that point hits them.
 * The checks read the animation clip playing, the scene loaded, the objects made or destroyed,
 * PlayerPrefs values and the GUI text shown. The main menu is registered as a scene builder that
 * reads the static s_Actions, so MainMenu sets the actions before loading, and each later load
 * rebuilds the same buttons. Tests start from a fresh game and restore any static value or culture
 * they change.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests
{

	/// <summary>
	/// Tagging the object MainCamera makes it Camera.main, which Place uses to cast its ray.
	/// </summary>
	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	// Puts obj where the ray through a screen point is depth away from the main camera.
	static void Place(GameObject obj, Vector2 screen, float depth = 10f)
	{
		Ray ray = Camera.main.ScreenPointToRay(screen);
		obj.transform.position = ray.origin + ray.direction * depth;
	}

	/// <summary>
	/// A tap holds a touch for one 0.02 s step and lifts it on the next, so the press and the
	/// release each get a frame of their own; Click does the same with the mouse button.
	/// </summary>
	static void Tap(Vector2 p) { EngineHost.SetTouches(p); EngineHost.Step(0.02f); EngineHost.SetTouches(); EngineHost.Step(0.02f); }
	static void Click(Vector2 p) { EngineHost.SetMouse(p, true); EngineHost.Step(0.02f); EngineHost.SetMouse(p, false); EngineHost.Step(0.02f); }
	// A click at a point in GUI coordinates (y down).
	static void GuiClick(float x, float y) { Click(new Vector2(x, Screen.height - y)); }

	// The main menu scene: "MainMenu" with its title and one MenuButtonAction child per action, side by side on screen.
	static string[] s_Actions;
	/// <summary>
	/// Runs each time MainMenu loads; button i lies 10 in front of the camera on the ray through
	/// ButtonPoint(i).
	/// </summary>
	static void BuildMainMenu()
	{
		MainCamera();
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<Animation>();
		menu.AddComponent<MainMenuController>().TitleObject = new GameObject("Title");
		for (int i = 0; i < s_Actions.Length; i++)
		{
			GameObject button = new GameObject(s_Actions[i]);
			button.transform.parent = menu.transform;
			button.AddComponent<MenuButtonAction>().actionMethod = s_Actions[i];
			Place(button, ButtonPoint(i));
		}
	}

	static MainMenuController MainMenu(bool firstVisit, params string[] actions)
	{
		TestGame.Fresh();
		// On a first visit startedGame is false, so the menu plays its intro and then sets the
		// flag.
		PlayerData.startedGame = !firstVisit;
		// Set before loading, because BuildMainMenu reads it.
		s_Actions = actions;
		EngineHost.RegisterScene("MainMenu", BuildMainMenu);
		return LoadMainMenu();
	}

	static MainMenuController LoadMainMenu()
	{
		Application.LoadLevel("MainMenu");
		// Two steps let the new scene's objects start before the controller is looked up.
		EngineHost.Run(0.04f);
		return (MainMenuController)GameObject.Find("MainMenu").GetComponent(typeof(MainMenuController));
	}

	/// <summary>
	/// Buttons sit 90 pixels apart: button 0 at (60, 160), button 1 at (150, 160).
	/// </summary>
	static Vector2 ButtonPoint(int i) { return new Vector2(60 + 90 * i, 160); }

	[Fact]
	public void MainMenuPlaysTheIntroAndStoryLoadsLevelSelect()
	{
		MainMenuController menu = MainMenu(true, "StoryButtonPressed");
		Assert.Equal("menu_intro", menu.animation.Internal_Current);
		Assert.True(PlayerData.startedGame);
		Assert.NotNull(GameObject.FindGameObjectWithTag("PlayerData"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("Powers"));

		// The first tap on Story only swaps to the single-player panel; the second tap starts the
		// load.
		Tap(ButtonPoint(0));
		Assert.Equal("menu_transition_main_to_single", menu.animation.Internal_Current);
		Tap(ButtonPoint(0));
		// One loading screen appears by 1.3 s, the scene is still MainMenu at 3.1 s and is
		// LevelSelect by 3.3 s; the destroyed menu compares equal to null, and PlayerData is
		// carried over without a copy.
		EngineHost.Run(1.3f);
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "LoadingScreenEnd(Clone)");
		EngineHost.Run(1.8f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.True(menu == null);
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerData"));
		TestGame.NoErrors();
	}

	// Clicks reach a button too; a press on a menu panel plays its transition; locked multiplayer shows the other panel.
	[Theory]
	[InlineData("StartButtonPressed", "menu_transition_start_to_main")]
	[InlineData("OptionsButtonPressed", "menu_transition_main_to_options")]
	[InlineData("OptionsBackButtonPressed", "menu_return_from_options")]
	[InlineData("StoreBackButtonPressed", "menu_return_from_options")]
	[InlineData("MultiplayerButtonPressed", "menu_transition_main_to_other")]
	public void MenuButtonsPlayTheirTransitions(string action, string clip)
	{
		MainMenuController menu = MainMenu(true, action);
		Click(ButtonPoint(0));
		Assert.Equal(clip, menu.animation.Internal_Current);
		// Only Start removes the title object.
		Assert.Equal(action == "StartButtonPressed", menu.TitleObject == null);
		// None of these actions loads a scene, even after 6 s.
		EngineHost.Run(6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		TestGame.NoErrors();
	}

	// Issue 21: a beaten boss's score goes to its level's leaderboard, which the main menu's Game Center button shows.
	[Fact]
	public void BeatenBossScoreIsShownByTheGameCenterButton()
	{
		GameObject boss = BossTests.Load(1, true, 2.5f);
		// As Level 1 leaves them for its boss.
		ScoreManager.Reset(1);
		ScoreManager.currentScore = 2345;
		// After the hit for 1000 and 15.1 s of play, the level 1 leaderboard receives 3345, 1000
		// above the score set here, and the GameCenterButtonPressed button logs it.
		boss.GetComponent<EnemyStats>().GotHit(1000);
		EngineHost.Run(15.1f);
		MainMenu(false, "GameCenterButtonPressed");
		Click(ButtonPoint(0));
		Assert.Contains("Leaderboard level1: 3345", EngineHost.Logged);
	}

	[Fact]
	public void LaterVisitsSkipTheIntroAndKeepOnePlayerData()
	{
		MainMenu(true);
		// The second load finds startedGame set, so it starts at the transition to the main panel
		// with the title already gone, and the objects kept across loads are not made again.
		MainMenuController menu = LoadMainMenu();
		Assert.Equal("menu_transition_start_to_main", menu.animation.Internal_Current);
		Assert.True(menu.TitleObject == null);
		Assert.Single(GameObject.FindGameObjectsWithTag("PlayerData"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Powers"));
	}

	[Fact]
	public void MultiplayerStaysLockedUntilBought()
	{
		MainMenuController menu = MainMenu(true, "MultiplayerButtonPressed");
		GameObject button = GameObject.Find("MultiplayerButtonPressed");
		button.AddComponent<Renderer>();
		// The lock view shows disabledMaterial until the multiplayer pref is 1, and swaps to
		// enabledMaterial on the next step once it is.
		MultiplayerButtonController lockView = button.AddComponent<MultiplayerButtonController>();
		lockView.disabledMaterial = new Material();
		lockView.enabledMaterial = new Material();
		EngineHost.Step(0.02f);
		Assert.Same(lockView.disabledMaterial, button.renderer.material);

		PlayerPrefs.SetInt("multiplayer", 1);
		EngineHost.Step(0.02f);
		Assert.Same(lockView.enabledMaterial, button.renderer.material);
		// Once bought, the same action plays the multiplayer transition instead of the locked
		// panel's, and the lobby loads between 5 and 5.2 s.
		Tap(ButtonPoint(0));
		Assert.Equal("menu_transition_main_to_multiplayer", menu.animation.Internal_Current);
		EngineHost.Run(5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("MultiplayerLobby", Application.loadedLevelName);
	}

	// The "lite" banner goes at the end of the first frame unless this is the lite game.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TitleLiteBannerShowsOnlyInTheLiteGame(bool lite)
	{
		TestGame.Fresh();
		PlayerData.lite = lite;
		try
		{
			GameObject banner = new GameObject("Lite");
			banner.AddComponent<TitleLiteController>();
			EngineHost.Step(0.02f);
			// A destroyed object compares equal to null, so this checks that the banner is kept
			// only when lite is true.
			Assert.Equal(lite, banner != null);
		}
		finally { PlayerData.lite = false; }
	}

	// Options sits 2 in front of the camera; at 480x320 its layout is halved.
	static OptionsMenuController Options()
	{
		// MainMenu(false) supplies a camera at the origin facing +z, so Options at z = 2 is in
		// front of it; one step lets it lay itself out.
		MainMenu(false);
		GameObject options = new GameObject("Options");
		options.transform.position = new Vector3(0, 0, 2);
		OptionsMenuController controller = options.AddComponent<OptionsMenuController>();
		EngineHost.Step(0.02f);
		return controller;
	}

	[Fact]
	public void ResetGameNeedsTwoPressesAndKeepsPurchases()
	{
		OptionsMenuController options = Options();
		PlayerPrefs.SetInt("progress", 4);
		PlayerPrefs.SetInt("power3", 1);
		PlayerPrefs.SetInt("maxLevel", 7);
		// (125, 155) is Reset Game, and (275, 155) is the confirm button of its prompt in this
		// layout.
		GuiClick(125, 155);
		Assert.Equal(4, PlayerData.progress);
		Assert.Contains("Clear Data?", EngineHost.GuiShown);
		GuiClick(275, 155);
		// Confirming clears progress to 1 and power 3 but keeps maxLevel at 7, and the button then
		// reads Reset Game again.
		Assert.Equal(1, PlayerData.progress);
		Assert.Equal(0, PlayerData.checkPower(3));
		Assert.Equal(7, PlayerData.maxLevel);
		Assert.Contains("Reset Game", EngineHost.GuiShown);

		// Pressing Reset while its prompt is up withdraws the prompt, so the data set in between,
		// progress 3, survives.
		GuiClick(125, 155);
		PlayerPrefs.SetInt("progress", 3);
		GuiClick(125, 155);
		Assert.False(options.resetPressed);
		Assert.Equal(3, PlayerData.progress);
	}

	[Fact]
	public void OptionsSoundCreditsAndBack()
	{
		Options();
		// (100, 208) toggles sound: volume 0 with the label Sound Off, then back to 1.
		GuiClick(100, 208);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("Sound Off", EngineHost.GuiShown);
		GuiClick(100, 208);
		Assert.Equal(1f, AudioListener.volume);

		OptionsMenuController options = (OptionsMenuController)Object.FindObjectsOfType(typeof(OptionsMenuController))[0];
		// (275, 235) opens the credits; a click anywhere, here (400, 20), closes them.
		GuiClick(275, 235);
		Assert.True(options.showCredits);
		GuiClick(400, 20);
		Assert.False(options.showCredits);
		// Over Back or Credits, a click on the credits only closes them.
		GuiClick(275, 235);
		GuiClick(100, 248);
		Assert.False(options.showCredits);
		Assert.NotEqual("menu_return_from_options", GameObject.Find("MainMenu").animation.Internal_Current);
		GuiClick(275, 235);
		GuiClick(275, 235);
		Assert.False(options.showCredits);

		// With the credits closed, Back plays the return clip.
		GuiClick(100, 248);
		Assert.Equal("menu_return_from_options", GameObject.Find("MainMenu").animation.Internal_Current);
		TestGame.NoErrors();
	}

	// Options and the store hide when the camera is far, or near but facing away.
	[Theory]
	[InlineData(8f)]
	[InlineData(-2f)]
	public void OptionsAndStoreHideWhenTheCameraIsFarOrFacesAway(float z)
	{
		OptionsMenuController options = Options();
		// z = 8 puts the panels far ahead of the camera at the origin, and z = -2 puts them behind
		// it; either way the options hide their GUI and the store makes no StoreMenu.
		options.transform.position = new Vector3(0, 0, z);
		new GameObject("Store").AddComponent<StoreController>().transform.position = new Vector3(0, 0, z);
		EngineHost.Run(0.1f);
		Assert.False(options.showMenu);
		Assert.DoesNotContain("Options Menu", EngineHost.GuiShown);
		Assert.Empty(Object.FindObjectsOfType(typeof(StoreMenu)));
	}

	// The world map: "Map", the camera gliding between two spots, level buttons 1 to 4 tagged Controls, whose colliders
	// (added by LevelButtonController below their origin) sit on the rays through LevelPoint(n).
	static LevelSelectCameraController MapCamera()
	{
		LevelSelectCameraController glide = MainCamera().gameObject.AddComponent<LevelSelectCameraController>();
		glide.positionObject = new GameObject("CameraSpot");
		glide.secondaryPositionObject = new GameObject("CameraSpot2");
		// The second spot is 10 above the first, so a switch to it shows as a rising camera; the
		// look target lies 100 ahead.
		glide.secondaryPositionObject.transform.position = new Vector3(0, 10, 0);
		glide.lookAtObject = new GameObject("LookAt");
		glide.lookAtObject.transform.position = new Vector3(0, 0, 100);
		return glide;
	}

	/// <summary>
	/// Level n is at x = 120n - 60, so levels 1 to 4 fall at 60, 180, 300 and 420 along y = 160.
	/// </summary>
	static Vector2 LevelPoint(int n) { return new Vector2(120 * n - 60, 160); }

	static MapController Map(int progress)
	{
		TestGame.Fresh();
		// Set before MapController exists, so the map reads it on its first step.
		PlayerPrefs.SetInt("progress", progress);
		MapCamera();
		MapController map = new GameObject("Map").AddComponent<MapController>();
		for (int n = 1; n <= 4; n++)
		{
			GameObject button = new GameObject("Level" + n);
			button.tag = "Controls";
			LevelButtonController level = button.AddComponent<LevelButtonController>();
			level.levelNumber = n;
			level.activeMaterial = new Material();
			level.renderObj = new GameObject("Model");
			level.renderObj.AddComponent<Renderer>();
			Place(button, LevelPoint(n), 60f);
			// Subtracting (0, -20, 13) raises the button 20 and pulls it 13 back, which puts the
			// collider that LevelButtonController adds below the origin onto the ray.
			button.transform.position -= new Vector3(0, -20, 13);
		}
		EngineHost.Step(0.02f);
		return map;
	}

	static LevelButtonController Level(int n) { return (LevelButtonController)GameObject.Find("Level" + n).GetComponent(typeof(LevelButtonController)); }

	// Level 1 goes through its cutscene; a locked level cannot be hit.
	[Theory]
	[InlineData(1, "Cutscene1")]
	[InlineData(2, "Level2")]
	public void MapLoadsAnUnlockedLevel(int n, string scene)
	{
		Map(2);
		// With progress 2, level 2 is the one that bounces, levels up to 2 are active and show
		// activeMaterial, and a tap on locked level 3 does nothing.
		Assert.NotNull(Level(2).GetComponent(typeof(ScaleBounce)));
		Assert.Null(Level(1).GetComponent(typeof(ScaleBounce)));
		Assert.True(Level(2).levelActive && !Level(3).levelActive);
		Assert.Same(Level(1).activeMaterial, Level(1).renderObj.renderer.material);
		Tap(LevelPoint(3));
		Assert.Null(Level(3).GetComponent(typeof(ScaleDownFast)));

		Tap(LevelPoint(n));
		// The chosen level scales up and stops bouncing, another level scales down (level 5 - n: 4
		// after level 1, 3 after level 2, both locked), and the camera glides to its second spot.
		Assert.NotNull(Level(n).GetComponent(typeof(ScaleUpFast)));
		Assert.Null(Level(n).GetComponent(typeof(ScaleBounce)));
		Assert.NotNull(Level(5 - n).GetComponent(typeof(ScaleDownFast)));
		LevelSelectCameraController glide = (LevelSelectCameraController)Camera.main.GetComponent(typeof(LevelSelectCameraController));
		Assert.Same(glide.secondaryPositionObject, glide.activePositionObject);
		EngineHost.Run(1.9f);
		// No scene has loaded by 1.9 s; the chosen scene has loaded by 2.1 s.
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal(scene, Application.loadedLevelName);
		TestGame.NoErrors();
	}

	[Fact]
	public void LevelAboveMaxLevelOpensTheStoreUntilItCloses()
	{
		MapController map = Map(3);
		// Level 3 is past maxLevel, so the tap opens the store and sets loadingLevel, which blocks
		// the following tap on level 2.
		Tap(LevelPoint(3));
		StoreMenu store = (StoreMenu)Object.FindObjectsOfType(typeof(StoreMenu))[0];
		Assert.True(map.loadingLevel);
		Tap(LevelPoint(2));
		Assert.Null(Level(2).GetComponent(typeof(ScaleUpFast)));

		// Exiting the store removes it on the next step and clears loadingLevel, so level 2 can be
		// chosen again.
		store.ExitMenu();
		EngineHost.Step(0.02f);
		Assert.Empty(Object.FindObjectsOfType(typeof(StoreMenu)));
		Assert.False(map.loadingLevel);
		Tap(LevelPoint(2));
		Assert.NotNull(Level(2).GetComponent(typeof(ScaleUpFast)));
	}

	// A finger held on a control that is no level button presses it once.
	[Fact]
	public void MapPressesAHeldControlOnce()
	{
		Map(2);
		GameObject sign = new GameObject("Sign");
		sign.tag = "Controls";
		sign.AddComponent<BoxCollider>();
		Place(sign, new Vector2(240, 290));
		EngineHost.SetTouches(new Vector2(240, 290));
		// Five steps of the same touch give the sign one ScaleUpFast and level 1 one
		// ScaleDownFast.
		EngineHost.Run(0.1f);
		Assert.Single(sign.GetComponents(typeof(ScaleUpFast)));
		Assert.Single(Level(1).GetComponents(typeof(ScaleDownFast)));
	}

	// The level select's back button: the camera glides to its second spot, then the main menu loads, once.
	[Fact]
	public void RayCastBackButtonReturnsToTheMainMenu()
	{
		TestGame.Fresh();
		LevelSelectCameraController glide = MapCamera();
		RayCastButtonManager manager = new GameObject("Buttons").AddComponent<RayCastButtonManager>();
		GameObject back = new GameObject("Back");
		back.transform.parent = manager.transform;
		back.AddComponent<MenuButtonAction>().actionMethod = "BackButtonPressed";
		Place(back, new Vector2(240, 160));
		// A collider with no MenuButtonAction; tapping it must raise no error.
		Place(new GameObject("Sign").AddComponent<BoxCollider>().gameObject, new Vector2(100, 160));
		EngineHost.Step(0.02f);
		Tap(new Vector2(100, 160));

		Click(new Vector2(240, 160));
		// Two clicks on Back still make only one loading screen.
		Click(new Vector2(240, 160));
		EngineHost.Run(1.3f);
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "LoadingScreenEnd(Clone)");
		// By 1.3 s the camera has risen toward its second spot while still facing the look target;
		// the main menu loads within the next 2 s.
		Assert.True(glide.transform.position.y > 1f);
		Assert.True(Vector3.Angle(glide.transform.forward, glide.lookAtObject.transform.position - glide.transform.position) < 0.1f);
		EngineHost.Run(2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		TestGame.NoErrors();
	}

	[Fact]
	public void ScaleBounceGrowsToAQuarterMoreAndBack()
	{
		TestGame.Fresh();
		Transform t = new GameObject("Button").AddComponent<ScaleBounce>().transform;
		// Starting values lie outside any scale the bounce reaches, so the first reading replaces
		// each.
		float max = 0, min = 2;
		for (int i = 0; i < 100; i++)
		{
			EngineHost.Step(0.02f);
			// The first 50 steps (1 s) catch the peak, and the next 50 catch the low point.
			if (i < 50) max = Mathf.Max(max, t.localScale.x); else min = Mathf.Min(min, t.localScale.x);
		}
		Assert.InRange(max, 1.15f, 1.25f);
		Assert.InRange(min, 1f, 1.1f);
	}

	// A "main menu" button (a BaseButton, acting on release): in the main menu it returns from the store panel,
	// elsewhere it loads the level select.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MainMenuBttnActionReturnsFromTheStore(bool inMainMenu)
	{
		TestGame.Fresh();
		MainMenuController menu = inMainMenu ? MainMenu(false) : null;
		GameObject button = new GameObject("MainMenuBttn");
		button.AddComponent<BaseButton>();
		button.AddComponent<MainMenuBttnAction>();
		button.transform.position = new Vector3(0.5f, 0.5f, 0);
		button.guiTexture.pixelInset = new Rect(-50, -50, 100, 100);
		Tap(new Vector2(250, 150));
		EngineHost.Step(0.02f);
		if (inMainMenu)
			Assert.Equal("menu_return_from_options", menu.animation.Internal_Current);
		else
			Assert.Equal("LevelSelect", Application.loadedLevelName);
		TestGame.NoErrors();
	}

	// LevelSelectScript's and Power2Bttn's GUI buttons load the scene they name ("Level 1" has none); BackBttn and
	// LevelSelectScript set their skins, and the level select drops the chosen powers.
	[Theory]
	[InlineData(150, 55, "")]
	[InlineData(150, 130, "Level2")]
	[InlineData(300, 505, "Boss7")]
	[InlineData(800, 130, "MultiplayerLobby")]
	[InlineData(50, 120, "Level1")]
	public void LevelSelectButtonsLoadTheirScenes(float x, float y, string scene)
	{
		TestGame.Fresh();
		// The GUI click coordinates below refer to this 960x640 screen.
		EngineHost.SetScreen(960, 640);
		new GameObject("Powers").tag = "Powers";
		GameObject select = new GameObject("LevelSelect");
		GUISkin skin = select.AddComponent<LevelSelectScript>().skin = new GUISkin();
		select.AddComponent<Power2Bttn>();
		EngineHost.Step(0.02f);
		// The level select's first step removes the Powers object and applies its skin; a BackBttn
		// started later overrides the skin with its own.
		Assert.Null(GameObject.FindGameObjectWithTag("Powers"));
		Assert.Same(skin, GUI.skin);
		GUISkin backSkin = new GameObject("Back").AddComponent<BackBttn>().customSkin = new GUISkin();
		EngineHost.Step(0.02f);
		Assert.Same(backSkin, GUI.skin);

		GuiClick(x, y);
		// An empty name means the click loaded no scene.
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// A cutscene of two frames ("a", "b") and ("c") going on to Level1.
	static CutsceneController Cutscene()
	{
		TestGame.Fresh();
		CutsceneController cutscene = new GameObject("Cutscene").AddComponent<CutsceneController>();
		cutscene.nextLevelName = "Level1";
		// Each frame gets its English and its Japanese lines, and frame numbers start at 1.
		string[][] lines = { new[] { "a", "b" }, new[] { "c" } }, japanese = { new[] { "あ", "い" }, new[] { "う" } };
		cutscene.frames = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject frame = cutscene.frames[i] = new GameObject("Frame" + i);
			frame.transform.parent = cutscene.transform;
			frame.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 960, 640);
			CutsceneFrame cf = frame.AddComponent<CutsceneFrame>();
			cf.frameNumber = i + 1;
			cf.TextStrings = lines[i];
			cf.JapaneseStrings = japanese[i];
			GameObject text = new GameObject("Text");
			text.transform.parent = frame.transform;
			text.AddComponent<GUIText>().font = new Font();
		}
		// One step lets the controller lay out the frames and show the first line.
		EngineHost.Step(0.02f);
		return cutscene;
	}

	/// <summary>
	/// Finds the Text object under a frame by its path in the hierarchy.
	/// </summary>
	static GUIText Line(int frame) { return (GUIText)GameObject.Find("Cutscene/Frame" + frame + "/Text").GetComponent(typeof(GUIText)); }

	[Fact]
	public void CutsceneShowsItsLinesOnClicksThenLoadsTheNextScene()
	{
		CutsceneController cutscene = Cutscene();
		Assert.Equal("a", Line(0).text);
		// The 960x640 inset becomes 480x320 centred on the frame: -240 and -160 are half that
		// size.
		Assert.Equal(new Rect(-240, -160, 480, 320), cutscene.frames[0].guiTexture.pixelInset);
		Click(Vector2.zero);
		Assert.Equal("b", Line(0).text);
		// A click past the frame's last line moves to frame 1, and frame 0 is destroyed within 2
		// s.
		Click(Vector2.zero);
		Assert.Equal(1, cutscene.activeFrameIndex);
		EngineHost.Run(2f);
		Assert.True(cutscene.frames[0] == null);
		Assert.Equal("c", Line(1).text);
		// A click on the last line of the last frame loads Level1 between 1.9 and 2.1 s later.
		Click(Vector2.zero);
		EngineHost.Run(1.9f);
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("Level1", Application.loadedLevelName);
		TestGame.NoErrors();
	}

	// A touch counts 1.5 s after the last line, and a finger held still counts once.
	[Fact]
	public void CutsceneTouchesWaitAndCountOnce()
	{
		Cutscene();
		EngineHost.SetTouches(new Vector2(10, 10));
		EngineHost.Run(1.4f);
		Assert.Equal("a", Line(0).text);
		EngineHost.Run(0.2f);
		Assert.Equal("b", Line(0).text);
		EngineHost.Run(3f);
		Assert.Equal("b", Line(0).text);
		// Held still for a further 3 s, the same touch adds nothing; moved to (20, 20), it counts
		// as a new touch and turns to frame 1.
		EngineHost.SetTouches(new Vector2(20, 20));
		EngineHost.Step(0.02f);
		Assert.Equal(1, ((CutsceneController)Object.FindObjectsOfType(typeof(CutsceneController))[0]).activeFrameIndex);
	}

	[Fact]
	public void CutsceneShowsTheJapaneseLinesOnAJapaneseDevice()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// With the UI culture set to ja-JP the cutscene shows the Japanese lines and clears the
		// font; the old culture is restored afterwards.
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		try
		{
			Cutscene();
			Assert.Equal("あ", Line(0).text);
			Assert.Null(Line(0).font);
			Click(Vector2.zero);
			Assert.Equal("い", Line(0).text);
		}
		finally { CultureInfo.CurrentUICulture = culture; }
	}
}
