/*
 * Each frame, places a start marker two units above the nearest "Player"-tagged object and moves
 * an end marker to where a ray cast forward from that marker hits layer 9. Together the two
 * markers span a line from the player to the first layer-9 surface ahead. Start chooses the player
 * once, and Update relies on that choice.
 */
using System;
[Serializable]
public class BFRController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform endTransform;
    public UnityEngine.Transform startTransform;
    public float timer = 10f;
    public UnityEngine.Transform playerTransform;
    public UnityEngine.BoxCollider boxCol;
    public virtual void Start()
    {
        UnityEngine.GameObject[] players = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
        // Players more than 10000 units away are never picked, so playerTransform can stay unset.
        float minDist = 10000;
        foreach (UnityEngine.GameObject go in players)
        {
            float dist = UnityEngine.Vector3.Distance(go.transform.position, this.gameObject.transform.position);
            if (dist < minDist)
            {
                minDist = dist;
                this.playerTransform = go.transform;
            }
        }
    }
    public virtual void Update()
    {
        UnityEngine.RaycastHit hit;
        hit = new UnityEngine.RaycastHit();
        float maxDistance = 100000;
        // Only bit 9 is set, so the ray ignores every other layer.
        int layerMask = 1 << 9;
        this.startTransform.position = this.playerTransform.position + new UnityEngine.Vector3(0, 2, 0);
        // Points the marker's local right axis backward along the player's facing.
        this.startTransform.right = -this.playerTransform.forward;
        // If nothing on layer 9 is hit within range, endTransform keeps its previous position.
        if (UnityEngine.Physics.Raycast(this.startTransform.position, this.playerTransform.forward, out hit, maxDistance, layerMask))
        {
            this.endTransform.position = hit.point;
        }
    }
    public virtual void LateUpdate()
    {
    }
    public BFRController()
    {
    }
}
