using System;
using System.Collections;
using AppStore;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The save state: progress, unlocked powers, purchases and consumable charges, all kept in
/// PlayerPrefs (read on every access, saved on every change), plus the store menu. The component
/// sits on the "PlayerData" prefab, which lives for the whole run.
/// Power ids: 0 to 9 are unlocked by play, 10 to 19 belong to the power pack, 20 (steel rain) and
/// 21 (BFR) are charge counts.
/// </summary>
[Serializable]
public class PlayerData : MonoBehaviour
{
	// Set by the main menu the first time it opens in this run.
	public static bool startedGame;

	// This is the full game, never the lite one.
	public static bool lite;

	private static PlayerData instance;

	private static GameObject storeMenu;

	public static bool japanese
	{
		get { return Application.systemLanguage == SystemLanguage.Japanese; }
	}

	// 1 is the tutorial level; beating boss n raises it to n + 1.
	public static int progress
	{
		get { return PlayerPrefs.GetInt("progress", 1); }
	}

	// Levels playable without the level pack.
	public static int maxLevel
	{
		get { return PlayerPrefs.GetInt("maxLevel", 2); }
	}

	public static bool multiplayerUnlocked
	{
		get { return PlayerPrefs.GetInt("multiplayer", 0) == 1; }
	}

	public static bool superPackPurchased
	{
		get { return PlayerPrefs.GetInt("superPack", 0) == 1; }
	}

	public virtual void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// 0 when locked, otherwise how many the player holds (1 for a power, the count for charges).
	/// </summary>
	public static int checkPower(int id)
	{
		if (id >= 10 && id < 20)
			return PlayerPrefs.GetInt("powerPack", 0);
		return PlayerPrefs.GetInt("power" + id, 0);
	}

	public static void UnlockPower(int id)
	{
		Store("power" + id, 1);
	}

	// A replayed level never lowers progress.
	public static void UpdateProgress(int level)
	{
		if (level > progress)
			Store("progress", level);
	}

	// Spends one charge; with none left nothing happens.
	public static void UseConsumablePower(int id)
	{
		int count = checkPower(id);
		if (count > 0)
			Store("power" + id, count - 1);
	}

	/// <summary>
	/// Back to a new game's progress and unlocks; purchases and bought charges stay.
	/// </summary>
	public static void ResetGame()
	{
		for (int id = 0; id < 10; id++)
			PlayerPrefs.SetInt("power" + id, 0);
		Store("progress", 1);
	}

	// Opens the store once, however often it is called while open.
	public static void ShowStore()
	{
		if (storeMenu == null)
			storeMenu = (GameObject)Object.Instantiate(Resources.Load("Menus/StoreMenu"));
	}

	public static void HideStore()
	{
		if (storeMenu != null)
			Object.Destroy(storeMenu);
		storeMenu = null;
	}

	/// <summary>
	/// Sends the purchase to the app store and keeps the menu busy until it answers; a paid answer
	/// gives the product. Runs on the PlayerData object when there is one, so closing the menu does
	/// not lose the answer.
	/// </summary>
	public static void Buy(StoreMenu menu, string productID, int quantity)
	{
		MonoBehaviour runner = instance != null ? (MonoBehaviour)instance : menu;
		runner.StartCoroutine(AwaitPurchase(menu, Billing.Purchase(productID, quantity)));
	}

	private static IEnumerator AwaitPurchase(StoreMenu menu, PurchaseRequest request)
	{
		menu.GetBusy();
		while (!request.isDone)
			yield return null;
		if (request.paid)
			Give(request.productId, request.quantity);
		if (menu != null)
			menu.NotBusy();
	}

	private static void Give(string productID, int quantity)
	{
		switch (productID)
		{
		case "levelpack":
			Store("maxLevel", 7);
			break;
		case "powerpack":
			Store("powerPack", 1);
			break;
		case "multiplayer":
			Store("multiplayer", 1);
			break;
		case "deluxe":
			Store("maxLevel", 7);
			Store("powerPack", 1);
			Store("multiplayer", 1);
			Store("superPack", 1);
			break;
		case "bfr":
			Store("power21", checkPower(21) + quantity);
			break;
		case "steelrain":
			Store("power20", checkPower(20) + quantity);
			break;
		}
		foreach (PowerInfoController info in Object.FindObjectsOfType(typeof(PowerInfoController)))
			info.RefreshPowerMenu();
	}

	private static void Store(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
