using UnityEngine;

/// <summary>
/// Marker for the tank's collider child; the controller looks it up by name to get its EnemyStats.
/// </summary>
public class SpiderTankCollider : MonoBehaviour {
      
	// Use this for initialization
	public virtual void Start () {
	}
}
