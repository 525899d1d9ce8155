/*
 * Turns the object to a random yaw and fires four bolts in sequence, three times over. Start runs
 * the volleys delayTime * 5 apart (0.5 s by default), while each FireBolts volley spans three
 * delayTime gaps (0.3 s), so with default values the volleys do not overlap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightningPowerController : MonoBehaviour 
{
	public GameObject bolt1;
	public GameObject bolt2;
	public GameObject bolt3;
	public GameObject bolt4;
	
	public float delayTime = 0.1f;
	
	public IEnumerator Start () 
	{
		// Random.Range with ints excludes the upper bound, so the yaw is a whole degree from 0 to
		// 359; only the y angle changes, and x and z stay as they were.
		int randDir = Random.Range(0, 360);
		Quaternion newRotation = transform.localRotation;
		Vector3 newRotationAngles = newRotation.eulerAngles;
		newRotationAngles.y = randDir;
		newRotation.eulerAngles = newRotationAngles;
		transform.localRotation = newRotation;
			
		StartCoroutine(FireBolts());
		
		yield return new WaitForSeconds(delayTime * 5);
		
		int randDir2 = Random.Range(0, 360);
		Quaternion newRotation2 = transform.localRotation;
		Vector3 newRotationAngles2 = newRotation2.eulerAngles;
		newRotationAngles2.y = randDir2;
		newRotation2.eulerAngles = newRotationAngles2;
		transform.localRotation = newRotation2;
			
		StartCoroutine(FireBolts());
		
		yield return new WaitForSeconds(delayTime * 5);
		
		int randDir3 = Random.Range(0, 360);
		Quaternion newRotation3 = transform.localRotation;
		Vector3 newRotationAngles3 = newRotation3.eulerAngles;
		newRotationAngles3.y = randDir3;
		newRotation3.eulerAngles = newRotationAngles3;
		transform.localRotation = newRotation3;
			
		StartCoroutine(FireBolts());
	}
	
	public IEnumerator FireBolts ()
	{
		// SendMessage calls Fire by name on the components of each bolt object.
		bolt1.SendMessage("Fire");		
		yield return new WaitForSeconds(delayTime);		
		bolt2.SendMessage("Fire");		
		yield return new WaitForSeconds(delayTime);		
		bolt3.SendMessage("Fire");		
		yield return new WaitForSeconds(delayTime);		
		bolt4.SendMessage("Fire");	
	}
}
