/*
 * Has empty Update and Main bodies, so attaching it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class CrateInitilizer : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
