/*
 * Forwards a Die message it receives to the ctrl object.
 */
using UnityEngine;

[System.Serializable]
public class DetonatorRelay : MonoBehaviour {
	
	public GameObject ctrl;
	
	public void Die()
	{
		ctrl.SendMessage("Die");
	}
}
