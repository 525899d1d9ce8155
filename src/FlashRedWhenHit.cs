/*
 * Flashes one material of the renderer to signal damage: Hit and BlueHit each alternate their tint
 * with the normal colour twice, 0.075 seconds apart, about 0.225 seconds in all, and are started
 * as coroutines by EnemyStats.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FlashRedWhenHit : MonoBehaviour {
	
	public Color HitColor = new Color(0.7f,0,0,0.5f);
	public Color FreezeColor = new Color(0,0,0.7f,0.5f);
	/// <summary>
	/// Overwritten in Start with the material's own colour, so each flash restores whatever colour
	/// it had at startup.
	/// </summary>
	private Color NormalColor = new Color(0.8f,0.8f,0.8f,1);

  	public Material activeRendererMaterial;
  	public int activeMaterialIndex;
	
	public void Start()
	{    
		if( activeRendererMaterial == null)
		activeRendererMaterial = renderer.materials[activeMaterialIndex];
		
		NormalColor = activeRendererMaterial.color;
	}
	
	public IEnumerator Hit()
	{
		activeRendererMaterial.color = HitColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = NormalColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = HitColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = NormalColor;
	}
	
	public IEnumerator BlueHit()
	{
		activeRendererMaterial.color = FreezeColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = NormalColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = FreezeColor;
		yield return new WaitForSeconds(0.075f);
		activeRendererMaterial.color = NormalColor;
	}
}
