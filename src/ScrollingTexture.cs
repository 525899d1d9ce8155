/*
 * Scrolls one material's texture offset by uvAnimationRate per second each frame; StopAnimating
 * freezes it and StartAnimating resumes from the kept offset.
 */
using UnityEngine;

[System.Serializable]
public class ScrollingTexture : MonoBehaviour {

	// Scrolls the texture over time.

	public Vector2 uvAnimationRate = new Vector2 (-2.0f, 0.0f);
	public string textureName = "_MainTex";
	/// <summary>
	/// Indexes renderer.materials, so the default of 2 needs at least three materials.
	/// </summary>
	public int textureIndex = 2;

	public Vector2 uvOffset = Vector2.zero;

	private bool going = true;
	
	public void Start () {
		
	}

	public void Update () {
	if(going)
	{
		uvOffset += (uvAnimationRate * Time.deltaTime);
		renderer.materials[textureIndex].SetTextureOffset (textureName, uvOffset);
	}
	}
	
	public void StopAnimating()
	{
		going = false;
	}
	
	public void StartAnimating()
	{
		going = true;
	}
}
