/*
 * When Press is called, sends the message named by actionMethod (ButtonPressed by default) to this
 * object and its parents.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
public class MenuButtonAction : MonoBehaviour
{
	public string actionMethod;

	public MenuButtonAction()
	{
		actionMethod = "ButtonPressed";
	}

	public virtual void Press()
	{
		SendMessageUpwards(actionMethod);
	}

	public virtual void Main()
	{
	}
}
