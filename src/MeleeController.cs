/*
 * Start moves the left and right hit objects onto the player's hand bones and zeroes their local
 * position and rotation so they follow the hands. It also stops their two colliders from colliding
 * with each other.
 */
using UnityEngine;

public class MeleeController : MonoBehaviour {
	public GameObject leftObject;
	public GameObject rightObject;
	
	// Use this for initialization
	void Start () {
	
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		
		Transform leftHand = player.transform.FindChild("christian/ribs/chest/arm_l/forearm_l/hand_l");
		Transform rightHand = player.transform.FindChild("christian/ribs/chest/arm_r/forearm_r/hand_r");
		
		leftObject.transform.parent = leftHand;
		leftObject.transform.localPosition = Vector3.zero;
		leftObject.transform.localRotation = Quaternion.identity;
		
		rightObject.transform.parent = rightHand;
		rightObject.transform.localPosition = Vector3.zero;
		rightObject.transform.localRotation = Quaternion.identity;
		
		Physics.IgnoreCollision(leftObject.collider,rightObject.collider);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    /// <summary>
    /// Once reparented, the hand objects are no longer children of this object, so Remove destroys
    /// each one explicitly.
    /// </summary>
    [RPC]
    void Remove() {
        Destroy(leftObject);
        Destroy(rightObject);
    }
	
}
