using System;
using UnityEngine;

/// <summary>
/// Asks every InitialSpawn object to Spawn once at level start.
/// </summary>
[Serializable]
public class Level1Setup : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] obs = GameObject.FindGameObjectsWithTag("InitialSpawn");
		int i = 0;
		GameObject[] spawns = obs;
		for (int count = spawns.Length; i < count; i++)
		{
			GameObject ob = spawns[i];
			ob.SendMessage("Spawn");
		}
	}

	public virtual void Main()
	{
	}
}
