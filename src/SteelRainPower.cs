/*
 * Rains projectiles in front of this object and then removes itself. Start fires seven waves of
 * two SpawnPower calls, a quarter second apart. Each call takes the current offsetZ and lowers it
 * by 15, so the drops step toward the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SteelRainPower : MonoBehaviour {

public	 float offsetZ = 200.0f;

public	IEnumerator Start () {

			// Each SpawnPower reads and lowers offsetZ before its first yield, so the two drops of
			// a wave get different offsets, for example 200 and 185.
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);			
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			yield return new WaitForSeconds (.25f);
			StartCoroutine(SpawnPower());
			StartCoroutine(SpawnPower());
			// The fourteenth and last drop lands at offsetZ 200 − 13 × 15 = 5. Its rain is spawned
			// before Destroy takes effect, and coroutines on this object stop with it.
			Destroy(gameObject);	
	}
	
	public	IEnumerator SpawnPower () {
			// Each drop appears 20 units above the object, offset by offsetZ.
			Vector3 offset = new Vector3(0,20,offsetZ );
			offsetZ -= 15;			

			Instantiate(Resources.Load("Powers/Rain"), gameObject.transform.position +offset, Quaternion.identity);			
			yield return new WaitForSeconds (.1f);			
			Instantiate(Resources.Load("Sounds/SteelRainSound"),gameObject.transform.position +offset,
			Quaternion.identity);
			
	}

public	void Update () {

	}
}
