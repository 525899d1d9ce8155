/*
 * Pulses the scale between 1 and 1.25. Each frame it lerps toward the current target, growing
 * faster than it shrinks.
 */
using UnityEngine;

public class ScaleBounce : MonoBehaviour {
    private float upSpeed = 7f;
    private float downSpeed = 3.4f;
    
    private Vector3 maxScale = new Vector3(1.25f,1.25f,1.25f);
    private Vector3 minScale = new Vector3(1,1,1);
    
    private bool goingUp = true;
    
    void  Update (){
    
        if(goingUp)
        {
            // Each step closes a deltaTime×7 share of the gap, about 0.12 at 60 fps, so the target
            // is never exactly reached.
            transform.localScale = Vector3.Lerp(transform.localScale, maxScale, Time.deltaTime*upSpeed);
            // This is why direction flips within 0.1 of the target.
            if(Vector3.Distance(transform.localScale, maxScale) < 0.1f)
                goingUp = !goingUp;
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, minScale, Time.deltaTime*downSpeed);
            if(Vector3.Distance(transform.localScale, minScale) < 0.1f)
                goingUp = !goingUp;
        }
    }
}
