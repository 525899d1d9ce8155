/*
 * Destroys its own GameObject killAfter seconds after Start, giving a sound object a fixed
 * lifetime alongside its required AudioSource.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class BaseSoundEffect : MonoBehaviour {

	public float killAfter = 2;
	
	public void Start()
	{
		StartCoroutine(KillAfterSound());
	}
	
	public IEnumerator KillAfterSound()
	{
		yield return new WaitForSeconds(killAfter);
		Destroy(gameObject);
	}
}
