/*
 * Empty virtual hooks that button behaviours override, chiefly OnAction for a release.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour 
{
	public virtual void Start()
	{
	}

	public virtual void OnAction()
	{
	}

	public virtual void Main()
	{
	}
}
