using UnityEngine;

/// <summary>
/// Has no behaviour of its own yet; Start is empty.
/// </summary>
public class ParticleController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

}
