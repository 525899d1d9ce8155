/*
 * Eases this object between two inspector-set points, starting at the down point; MoveUp and
 * MoveDown only set the target, and Update moves toward it every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class WindWallController : MonoBehaviour
{
    Vector3 desiredPosition;
    public Vector3 upPosition;
    public Vector3 downPosition;
    public float moveSpeed = 4;

    public virtual void Start()
    {
        this.gameObject.transform.position = downPosition;
        MoveDown();
    }

    public virtual void Update()
    {
        // Each frame closes deltaTime*moveSpeed of the remaining gap, so motion slows near the
        // target; at 60 fps with speed 4 that is about 6.7% per frame.
        this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, desiredPosition, Time.deltaTime * moveSpeed);
    }

    public virtual void MoveUp()
    {
        this.desiredPosition = this.upPosition;
    }

    public virtual void MoveDown()
    {
        this.desiredPosition = this.downPosition;
    }
}
