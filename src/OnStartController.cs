/*
 * Start is a coroutine that yields once, then ends without other work.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OnStartController : MonoBehaviour {
	public IEnumerator Start()
	{
	    yield return typeof(WaitForEndOfFrame);
	}
}
