/*
 * Adds 0.1 per Freeze call and drains one unit per second, clamped at zero, so freezeAmt reflects
 * recent freezing.
 */
using UnityEngine;

[System.Serializable]
public class Freezable : MonoBehaviour {
	
	public float freezeAmt = 0;
	
	public void Start()
	{
		freezeAmt = 0;	
	}
	
	public void Freeze()
	{
		freezeAmt += 0.1f;
	}
	
	public void Update()
	{
		if( freezeAmt > 0 )
		{
			freezeAmt -= Time.deltaTime;
			if(freezeAmt < 0)
				freezeAmt = 0;
		}
	}
}
