/*
 * Sets the global time scale to timeValue every frame, for example 0.5 for half speed.
 */
using UnityEngine;

[System.Serializable]
public class TimeModifier : MonoBehaviour {

public	 float timeValue = 1.0f;

public	void Update () 
{
	Time.timeScale = timeValue;
}
}
