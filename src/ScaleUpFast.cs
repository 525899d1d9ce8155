/*
 * Eases the scale toward 2, each frame closing a deltaTime×1.4 share of the gap.
 */
using UnityEngine;

public class ScaleUpFast : MonoBehaviour {
    private float upSpeed = 1.4f;
    private Vector3 maxScale = new Vector3(2,2,2);
    
    void  Update (){
        transform.localScale = Vector3.Lerp(transform.localScale, maxScale, Time.deltaTime*upSpeed);
        
        }
}
