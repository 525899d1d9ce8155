using System.IO;
using UnityEngine;
using Xunit;

// Issue 4: progress, unlocks and charges kept by PlayerData, read back after a restart, and purchases in the store
// (the charges spent by their powers are in PowerTests).
public class PlayerDataTests
{
	static readonly string[] Products = { "levelpack", "powerpack", "multiplayer", "deluxe", "bfr", "steelrain" };

	// Opens the store and clicks a product's buy button once. At 480x320 the menu is 320x240 at (80,40) and its
	// rows are 96x24 buttons 28.8 apart from (15.2,31.2) inside it. Returns the menu, busy until the store answers.
	internal static StoreMenu Buy(string product, bool paid)
	{
		if (paid)
			AppStore.Billing.PayNextPurchase();
		PlayerData.ShowStore();
		EngineHost.Step(0.02f);
		Vector2 p = new Vector2(143, Screen.height - (83.2f + 28.8f * System.Array.IndexOf(Products, product)));
		EngineHost.SetMouse(p, true);
		EngineHost.Step(0.02f);
		EngineHost.SetMouse(p, false);
		return (StoreMenu)Object.FindObjectsOfType(typeof(StoreMenu))[0];
	}

	static void AssertNothingBought()
	{
		Assert.Equal(2, PlayerData.maxLevel);
		Assert.Equal(0, PlayerData.checkPower(10));
		Assert.False(PlayerData.multiplayerUnlocked);
		Assert.False(PlayerData.superPackPurchased);
		Assert.Equal(0, PlayerData.checkPower(20));
		Assert.Equal(0, PlayerData.checkPower(21));
	}

	[Fact]
	public void ProgressAndUnlocksShowOnTheLevelAndPowerButtons()
	{
		TestGame.Fresh();
		Assert.Equal(1, PlayerData.progress);
		PlayerData.UpdateProgress(3);
		PlayerData.UnlockPower(4);
		PlayerData.UpdateProgress(2);
		Assert.Equal(3, PlayerData.progress);

		LevelButtonController[] levels = new LevelButtonController[5];
		for (int n = 1; n <= 4; n++)
		{
			levels[n] = new GameObject("Level" + n).AddComponent<LevelButtonController>();
			levels[n].levelNumber = n;
			levels[n].renderObj = levels[n].gameObject;
			levels[n].gameObject.AddComponent<Renderer>();
			levels[n].activeMaterial = new Material();
		}
		Object.Instantiate(Resources.Load("Powers/PowersObject"));
		Object.Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		EngineHost.Step(0.02f);
		Assert.True(levels[3].levelActive && levels[3].GetComponent(typeof(ScaleBounce)) != null);
		Assert.True(levels[1].levelActive && levels[1].GetComponent(typeof(ScaleBounce)) == null);
		Assert.False(levels[4].levelActive);
		PowerBttn laser = (PowerBttn)GameObject.Find("Primary_laser").GetComponent(typeof(PowerBttn));
		PowerBttn fire = (PowerBttn)GameObject.Find("Primary_fire").GetComponent(typeof(PowerBttn));
		Assert.False(laser.locked || laser.hidden);
		Assert.True(fire.locked && fire.hidden);
	}

	[Fact]
	public void PurchaseAnsweredUnpaidLeavesAllLockedAndAPaidOneGivesItsProduct()
	{
		TestGame.Fresh();
		foreach (string product in Products)
		{
			StoreMenu menu = Buy(product, false);
			Assert.True(menu.busy);
			EngineHost.Step(0.02f);
			Assert.False(menu.busy);
		}
		AssertNothingBought();

		// A power menu that is open sees the power pack at once.
		Object.Instantiate(Resources.Load("Powers/PowersObject"));
		Object.Instantiate(Resources.Load("Menus/PowerMenu/PowerMenu"), new Vector3(0.5f, 0.5f, 1), Quaternion.identity);
		GUITexture freeze = (GUITexture)GameObject.Find("Primary_freeze").GetComponent(typeof(GUITexture));
		EngineHost.Step(0.02f);
		Assert.Equal(0.2f, freeze.color.a);
		foreach (string product in Products)
		{
			Buy(product, true);
			EngineHost.Step(0.02f);
		}
		Assert.Equal(7, PlayerData.maxLevel);
		Assert.Equal(1, PlayerData.checkPower(10));
		Assert.Equal(1, PlayerData.checkPower(19));
		Assert.Equal(1f, freeze.color.a);
		Assert.True(PlayerData.multiplayerUnlocked);
		Assert.True(PlayerData.superPackPurchased);
		Assert.Equal(1, PlayerData.checkPower(20));
		Assert.Equal(1, PlayerData.checkPower(21));
		// Issue 22: the open power menu's steel rain button shows its charges.
		Assert.Equal("1", ((SpecialPowerBttn)GameObject.Find("Special_SteelRain").GetComponent(typeof(SpecialPowerBttn))).number.guiText.text);

		// Bought shows bought and is not sold again; the back button closes the store.
		Assert.False(Buy("levelpack", false).busy);
		EngineHost.Step(0.02f);
		EngineHost.SetMouse(new Vector2(374, Screen.height - 250), true);
		EngineHost.Step(0.02f);
		EngineHost.Step(0.02f);
		Assert.Empty(Object.FindObjectsOfType(typeof(StoreMenu)));
	}

	// Issue 22: the deluxe pack is the bundle of the level pack, the power pack and multiplayer.
	[Fact]
	public void PaidDeluxeOpensTheLevelsThePowerPackAndMultiplayer()
	{
		TestGame.Fresh();
		Buy("deluxe", true);
		EngineHost.Step(0.02f);
		Assert.Equal(7, PlayerData.maxLevel);
		Assert.Equal(1, PlayerData.checkPower(10));
		Assert.True(PlayerData.multiplayerUnlocked);
		Assert.True(PlayerData.superPackPurchased);
	}

	[Fact]
	public void StoreControllerOpensTheStoreOnceWhileNearAndClosesItWhenFar()
	{
		TestGame.Fresh();
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject stand = new GameObject("Store");
		stand.transform.position = new Vector3(0, 0, 2);
		stand.AddComponent<StoreController>();
		EngineHost.Run(0.1f);
		Assert.Single(Object.FindObjectsOfType(typeof(StoreMenu)));
		stand.transform.position = new Vector3(0, 0, 20);
		EngineHost.Run(0.04f);
		Assert.Empty(Object.FindObjectsOfType(typeof(StoreMenu)));
	}

	[Fact]
	public void SavedStateIsReadBackAfterPlayerPrefsRestart()
	{
		TestGame.Fresh();
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid().ToString("N"));
		try
		{
			EngineHost.SetPrefsFile(file);
			PlayerData.UpdateProgress(5);
			PlayerData.UnlockPower(6);
			Buy("multiplayer", true);
			EngineHost.Step(0.02f);
			EngineHost.Reset();
			EngineHost.SetPrefsFile(file);
			Assert.Equal(5, PlayerData.progress);
			Assert.Equal(1, PlayerData.checkPower(6));
			Assert.True(PlayerData.multiplayerUnlocked);
			Assert.Equal(2, PlayerData.maxLevel);
		}
		finally
		{
			File.Delete(file);
			EngineHost.SetPrefsFile(null);
		}
	}
}
