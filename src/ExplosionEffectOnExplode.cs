/*
 * Spawns the NoBlastExplosion resource at this object's position and rotation on receiving either
 * the Detonate or the Died message.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionEffectOnExplode : MonoBehaviour {
	
	public void Detonate()
	{
		Instantiate( Resources.Load("NoBlastExplosion") , gameObject.transform.position ,gameObject.transform.rotation );
	}
	
	public void Died()
	{
		Instantiate( Resources.Load("NoBlastExplosion") , gameObject.transform.position ,gameObject.transform.rotation );
	}
}
