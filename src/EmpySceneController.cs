/*
 * Holds an assignable texture; its OnGUI hook draws nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class EmpySceneController : MonoBehaviour
{
	public Texture text;

	public virtual void OnGUI()
	{
	}
}
