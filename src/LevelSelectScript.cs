/*
 * Shows a level select screen of fixed-pixel buttons: one for the multiplayer lobby and a
 * two-column grid with each level on the left and its boss on the right. Awake destroys any object
 * tagged Powers that survives from an earlier scene. Every button goes through LoadLevel, which
 * shows the loading screen, loads the named scene and removes this menu.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LevelSelectScript : MonoBehaviour
{
	public GUISkin skin;

	public virtual void Awake()
	{
		GameObject powers = GameObject.FindGameObjectWithTag("Powers");
		if (powers != null)
		{
			Destroy(powers);
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = skin;
		if (GUI.Button(new Rect(700f, 100f, 200f, 75f), "Multiplayer Lobby"))
		{
			LoadLevel("MultiplayerLobby");
		}
		// Row i sits at y = top + 75·i, so the Level 4 row (i = 3) is at y = 250. The boss column
		// is shifted 150 pixels right, to x = 250.
		float span = 150f;
		float leftSize = 100f;
		float buttonSize = 100f;
		float top = 25f;
		float verticalDistanceBetweenButtons = 75f;
		float height = 60f;
		int i = 0;
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 1"))
		{
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 1 Boss"))
		{
			LoadLevel("Boss1Entrance");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 2"))
		{
			LoadLevel("Level2");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 2 Boss"))
		{
			LoadLevel("Boss2");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 3"))
		{
			LoadLevel("Level3");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 3 Boss"))
		{
			LoadLevel("Boss3");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 4"))
		{
			LoadLevel("Level4");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 4 Boss"))
		{
			LoadLevel("Boss4");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 5"))
		{
			LoadLevel("Level5");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 5 Boss"))
		{
			LoadLevel("Boss5");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 6"))
		{
			LoadLevel("Level6");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 6 Boss"))
		{
			LoadLevel("Boss6");
		}
		i = checked(i + 1);
		if (GUI.Button(new Rect(leftSize, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 7"))
		{
			LoadLevel("Level7");
		}
		if (GUI.Button(new Rect(leftSize + span, top + verticalDistanceBetweenButtons * (float)i, buttonSize, height), "Level 7 Boss"))
		{
			LoadLevel("Boss7");
		}
	}

	/// <summary>
	/// levelName must match a scene included in the build. The loading screen is created first so
	/// it covers the switch.
	/// </summary>
	public virtual void LoadLevel(string levelName)
	{
		UnityEngine.Object.Instantiate(Resources.Load("Transitions/LoadingScreenStart"), new Vector3(0.5f, 0.5f, 1f), Quaternion.identity);
		Application.LoadLevel(levelName);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
