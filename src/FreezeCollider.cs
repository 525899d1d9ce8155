/*
 * While a collider stays in this trigger, its EnemyStats, if present, takes damage through Freeze
 * when freezable, otherwise through GotHit.
 */
using UnityEngine;

[System.Serializable]
public class FreezeCollider : MonoBehaviour {
    /// <summary>
    /// Dealt on every physics step of contact, not per second, so the total grows with time spent
    /// inside.
    /// </summary>
    public float damage = 4.5f;
    public void OnTriggerStay(Collider other){
        EnemyStats enemy= (EnemyStats)other.GetComponent(typeof(EnemyStats));
        if(enemy!=null){
            if(enemy.freezable){
                enemy.Freeze(damage);
            }
            else{
                enemy.GotHit(damage);
            }
        }
    }
}
