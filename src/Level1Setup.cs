/*
 * When the scene starts, sends Spawn once to every object tagged InitialSpawn.
 */
using System;
using UnityEngine;

[Serializable]
public class Level1Setup : MonoBehaviour
{
	public virtual void Start()
	{
		GameObject[] spawns = GameObject.FindGameObjectsWithTag("InitialSpawn");
		int i = 0;
		for (int count = spawns.Length; i < count; i++)
		{
			spawns[i].SendMessage("Spawn");
		}
	}

	public virtual void Main()
	{
	}
}
