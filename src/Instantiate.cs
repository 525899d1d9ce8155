/*
 * Spawns the Player prefab over the network at this transform when a level loads, and removes a
 * disconnected player's group 3 RPCs and objects.
 */
using System;
using UnityEngine;

[Serializable]
public class Instantiate : MonoBehaviour
{
	public Transform Player;

	public virtual void OnNetworkLoadedLevel()
	{
		Network.Instantiate(Player, transform.position, transform.rotation, 3);
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player)
	{
		Debug.Log("Server destroying player");
		Network.RemoveRPCs(player, 3);
		Network.DestroyPlayerObjects(player);
	}
}
