using UnityEngine;

public class LavaController : MonoBehaviour {
	
	public Vector2 uvAnimationRate = new Vector2( 0.2f, 0.0f ); //scroll constantly
	public string textureName = "_MainTex";
	public int textureIndex = 0;
	public Vector2 uvOffset = Vector2.zero; //position in the texture
	
	/// <summary>
	/// Applied on every physics step the player stays in the lava, so damage grows with time spent
	/// inside.
	/// </summary>
	private float damageToPlayer = 5;
	private bool going = true;

	private Material material;
	
	// Use this for initialization
	public virtual void Start () {
		material = renderer.materials[textureIndex];
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// The offset grows without bound; the texture wrap mode keeps the scroll continuous.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		material.SetTextureOffset(textureName, uvOffset);
	}
	
	public virtual void OnTriggerStay (Collider other) {
		PlayerStats playerStats = other.GetComponent(typeof(PlayerStats)) as PlayerStats;
		if(playerStats != null){//Can be null if player collides with mechanical arm for example
			playerStats.GotHit(damageToPlayer);
		}
	}
}
