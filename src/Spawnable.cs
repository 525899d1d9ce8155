/*
 * Activates or deactivates its whole GameObject hierarchy on request, as AreaSpawner does.
 */
using UnityEngine;

[System.Serializable]
public class Spawnable : MonoBehaviour {

	public void Enable()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void Disable()
	{
		gameObject.SetActiveRecursively(false);
	}
}
