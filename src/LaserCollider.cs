/*
 * Each physics step, applies this component's damage to any collider inside its trigger that has a
 * PlayerStats component.
 */
using UnityEngine;


[System.Serializable]
public class LaserCollider : MonoBehaviour {
    public float damage;
    
    public LaserCollider(){
        this.damage = 2.0f;
    }
    
    public virtual void OnTriggerStay( Collider other ) {
        var playerStats = ( (PlayerStats) other.GetComponent( typeof(PlayerStats) ) );
        // Colliders without PlayerStats are ignored.
        if ( playerStats != null )
            playerStats.GotHit( this.damage );
    }
    
    public virtual void Main() {
    }
}
