/*
 * Plays the explosion animation at double speed and sends Detonate to this object 0.1 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PulseController : MonoBehaviour 
{
	public IEnumerator Start () 
	{	
		animation["explosion"].speed = 2;
		yield return new WaitForSeconds(0.1f);
		
		gameObject.SendMessage("Detonate");
	}
}
