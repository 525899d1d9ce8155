/*
 * Holds static game-wide settings: a multiplayer flag that Awake resets to false, and a fixed boss
 * HUD position.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {
	public static bool multiplayer;

	public void Awake() {
		// default setting
		multiplayer = false;
	}

	public static void SetMultiplayer(bool isMultiplayer)
	{
		multiplayer = isMultiplayer;
	}

	public static Vector3 bossHUDPos = new Vector3(0.5f, 0.4233094f, 0f);
}
