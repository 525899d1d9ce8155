/*
 * Eases the scale toward zero, each frame closing a deltaTime×1.4 share of the remaining size.
 */
using UnityEngine;

public class ScaleDownFast : MonoBehaviour {
    private float downSpeed = 1.4f;
    private Vector3 minScale = new Vector3(0,0,0);
    
    void  Update (){
        transform.localScale = Vector3.Lerp(transform.localScale, minScale, Time.deltaTime*downSpeed);
        
        }
}
