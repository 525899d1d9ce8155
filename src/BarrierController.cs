/*
 * Every frame, pushes each collider tagged "Enemy" inside a sphere of the given radius out to the
 * sphere's edge, along the line from this object's center.
 */
using System;
[Serializable]
public class BarrierController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Used both as the overlap query size and as the distance enemies are pushed out to.
    /// </summary>
    public float radius = 5f;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        this.PushEnemiesAway();
    }
    public virtual void PushEnemiesAway()
    {
        UnityEngine.Collider[] hitColliders = UnityEngine.Physics.OverlapSphere(this.gameObject.transform.position, this.radius);
        foreach (UnityEngine.Collider hit in hitColliders)
        {
            if (!hit)
            {
                continue;
            }
            if (hit.tag == "Enemy")
            {
                UnityEngine.Vector3 dir = hit.transform.position - this.gameObject.transform.position;
                dir.Normalize();
                float dist = UnityEngine.Vector3.Distance(hit.transform.position, this.gameObject.transform.position);
                if (dist < this.radius)
                {
                    // Moves the enemy by radius minus dist: with radius 5 and an enemy 3 units
                    // away, it moves 2 units outward and ends exactly 5 away.
                    hit.gameObject.transform.position = hit.gameObject.transform.position + dir * (this.radius - dist);
                }
            }
        }
    }
}
