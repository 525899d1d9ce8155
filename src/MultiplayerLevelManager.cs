/*
 * Runs the wave loop of a networked level. Start collects the children of the ZombieSpawners and
 * PowerOrbPositions objects, and SetLevel derives enemy count, speed, health and spawn timing from
 * the level number. Each time spawnCounter expires, Update spawns an enemy if enemies remain to
 * spawn and fewer than desiredEnemiesOnScreen are tagged Enemy, or advances the level once none
 * remain and none are on screen. A separate orbCounter spawns a random power orb every 15 to 59
 * seconds. Level changes start on the server and reach the other peers through SyncLevel.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class MultiplayerLevelManager : MonoBehaviour
{
	public GUIText label;

	public float enemySpeed;

	public float enemyHealth;

	public int totalEnemies;

	public int desiredEnemiesOnScreen;

	public float spawnRate;

	public int levelNumber;

	public int activeSpawners;

	public Array orbPositions;

	public Array spawners;

	public float spawnCounter;

	public float orbCounter;

	public GameObject PrimaryOrb;

	public GameObject DefenseOrb;

	public GameObject SpecialOrb;

	public MultiplayerLevelManager()
	{
		spawnRate = 1f;
	}

	public virtual void Awake()
	{
		GameManager.SetMultiplayer(true);
		Physics.IgnoreLayerCollision(10, 11);
		Physics.IgnoreLayerCollision(9, 9);
		// PlayerData and Powers are created from Resources only when no object with that tag
		// exists, so a scene that already has them keeps one copy.
		GameObject playerData = GameObject.FindGameObjectWithTag("PlayerData");
		if (playerData == null)
		{
			Object.Instantiate(Resources.Load("PlayerData"), new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
		GameObject powers = GameObject.FindGameObjectWithTag("Powers");
		if (powers == null)
		{
			Object.Instantiate(Resources.Load("Powers/PowersObject"), new Vector3(0f, 0f, 0f), Quaternion.identity);
		}
	}

	public virtual void Start()
	{
		GameManager.SetMultiplayer(true);
		spawners = new Array();
		GameObject zombieSpawners = GameObject.Find("ZombieSpawners");
		// Each child of the spawner parent is coerced to Transform and stored in child order,
		// which Spawn indexes into.
		IEnumerator spawnerEnumerator = UnityRuntimeServices.GetEnumerator(zombieSpawners.transform);
		while (spawnerEnumerator.MoveNext())
		{
			object item = spawnerEnumerator.Current;
			if (!(item is Transform))
			{
				item = RuntimeServices.Coerce(item, typeof(Transform));
			}
			Transform spawner = (Transform)item;
			spawners.Add(spawner);
			UnityRuntimeServices.Update(spawnerEnumerator, spawner);
		}
		orbPositions = new Array();
		GameObject powerOrbPositions = GameObject.Find("PowerOrbPositions");
		IEnumerator orbEnumerator = UnityRuntimeServices.GetEnumerator(powerOrbPositions.transform);
		while (orbEnumerator.MoveNext())
		{
			object item2 = orbEnumerator.Current;
			if (!(item2 is Transform))
			{
				item2 = RuntimeServices.Coerce(item2, typeof(Transform));
			}
			Transform orbPosition = (Transform)item2;
			orbPositions.Add(orbPosition);
			UnityRuntimeServices.Update(orbEnumerator, orbPosition);
		}
		// The integer Random.Range excludes its upper bound, so the first orb arrives 15 to 59
		// seconds in.
		orbCounter = Random.Range(15, 60);
		SetLevel(1);
	}

	public virtual void Update()
	{
		spawnCounter -= Time.deltaTime;
		// Fires once the counter drops below zero, then rearms it with the current spawnRate.
		if (!(spawnCounter >= 0f))
		{
			spawnCounter = spawnRate;
			GameObject[] array = GameObject.FindGameObjectsWithTag("Enemy");
			// Enemies on screen are counted by tag.
			if (array.Length < desiredEnemiesOnScreen)
			{
				if (totalEnemies > 0)
				{
					Spawn();
				}
				else if (array.Length == 0)
				{
					NextLevel();
				}
			}
		}
		orbCounter -= Time.deltaTime;
		// SpawnOrb rearms orbCounter itself.
		if (!(orbCounter >= 0f))
		{
			SpawnOrb();
		}
	}

	/// <summary>
	/// Spawn sends this to all peers, including the sender. It delays the next spawn and counts one
	/// enemy off; once none are left to spawn, Update advances the level when no enemies are left.
	/// </summary>
	[RPC]
	public virtual void EnemyAdded()
	{
		Debug.Log("RemoteEnemyAdded");
		spawnCounter = spawnRate;
		totalEnemies = checked(totalEnemies - 1);
		// Goes below zero only when more EnemyAdded calls arrive than totalEnemies held; NextLevel
		// acts on the server only.
		if (totalEnemies < 0)
		{
			NextLevel();
		}
	}

	/// <summary>
	/// Tells every peer a player died, restarts this peer at level 0, then sends level 0 to the
	/// others; SetLevel must run first so the number sent is 0.
	/// </summary>
	public virtual void Died()
	{
		networkView.RPC("OtherPlayerDied", RPCMode.All, new object[0]);
		SetLevel(0);
		networkView.RPC("SyncLevel", RPCMode.Others, levelNumber);
	}

	[RPC]
	public virtual void OtherPlayerDied()
	{
	}

	/// <summary>
	/// Only the server advances, and it sends the new number, so other peers match the label and
	/// tuning.
	/// </summary>
	public virtual void NextLevel()
	{
		if (Network.peerType != NetworkPeerType.Server)
		{
			return;
		}
		Debug.Log(RuntimeServices.op_Addition("Loading Level ", checked(levelNumber + 1).ToString()));
		SetLevel(checked(levelNumber + 1));
		networkView.RPC("SyncLevel", RPCMode.Others, levelNumber);
	}

	[RPC]
	public virtual void SyncLevel(int level)
	{
		SetLevel(level);
	}

	public virtual void SetLevel(int level)
	{
		levelNumber = level;
		label.text = RuntimeServices.op_Addition("Level ", levelNumber.ToString());
		totalEnemies = 0;
		// Worked values: level 1 gives speed 11.5, health 115, 15 enemies and spawnRate 1.8; level
		// 0 gives 10, 100, 10 and 2.
		float floatLevel = level;
		enemySpeed = 10f + 1.5f * floatLevel;
		enemyHealth = 100f + 15f * floatLevel;
		// The checked arithmetic throws instead of wrapping for very large levels.
		totalEnemies = checked(10 + 5 * level);
		activeSpawners = 2;
		// The spawn interval drops 0.2 seconds per level (0.2 at level 9) and stays at the 0.1
		// floor from level 10 on.
		spawnRate = 2f - floatLevel / 5f;
		spawnRate = Mathf.Max(spawnRate, 0.1f);
		desiredEnemiesOnScreen = 3;
		// The first spawn of a level waits 10 seconds plus up to four intervals, e.g. 10 to 17.2
		// seconds at level 1.
		spawnCounter = spawnRate * Random.Range(0f, 4f) + 10f;
	}

	public virtual void Spawn()
	{
		// Announces the spawn to every peer, this one included, then picks one of the first
		// activeSpawners spawners and sends it Spawn. With activeSpawners at 2 the index is 0 or
		// 1, so the list needs at least two children.
		networkView.RPC("EnemyAdded", RPCMode.All, new object[0]);
		int spawnerIndex = Random.Range(0, activeSpawners);
		object obj = spawners[spawnerIndex];
		if (!(obj is Transform))
		{
			obj = RuntimeServices.Coerce(obj, typeof(Transform));
		}
		Transform spawner = (Transform)obj;
		spawner.gameObject.SendMessage("Spawn");
	}

	public virtual void SpawnOrb()
	{
		// The timer is rearmed first, so a new wait starts even when no positions are stored.
		orbCounter = Random.Range(15, 60);
		// orbType is 1, 2 or 3, which picks the primary, defense or special orb,
		// network-instantiated in group 1 at a random stored position.
		int orbType = checked(Random.Range(0, 3) + 1);
		if (!RuntimeServices.EqualityOperator(orbPositions, null))
		{
			int count = orbPositions.length;
			int orbIndex = Random.Range(0, count);
			object obj = orbPositions[orbIndex];
			if (!(obj is Transform))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Transform));
			}
			Transform orbPosition = (Transform)obj;
			Vector3 position = orbPosition.position;
			switch (orbType)
			{
			case 1:
				Network.Instantiate(PrimaryOrb, position, Quaternion.identity, 1);
				break;
			case 2:
				Network.Instantiate(DefenseOrb, position, Quaternion.identity, 1);
				break;
			case 3:
				Network.Instantiate(SpecialOrb, position, Quaternion.identity, 1);
				break;
			}
		}
	}
}
