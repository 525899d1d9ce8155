/*
 * Stretches a lightning model between two child nodes. The start follows the firer's left hand in
 * each LateUpdate, and the end follows the target or, with none, a point 5 units ahead of the
 * firer. The object destroys itself after half a second. Fire must run before the first
 * LateUpdate, since startTransform and theFirer are read there.
 */
using UnityEngine;

[System.Serializable]
public class ForceLightningController : MonoBehaviour {
	private float lifeTime;
	public Transform startTransform;
	public Transform targetTransform;
	public Transform modelEndNode;
	public Transform modelStartNode;
	public GameObject theFirer;
	
	public ForceLightningController() {
		lifeTime = 0.5f;
	}
	
	public virtual void Start() {
		modelEndNode = this.gameObject.transform.Find("lightningbolt_end");
		modelStartNode = this.gameObject.transform.Find("lightningbolt_start");
	}
	
	public virtual void Fire(GameObject firer) {
		// The end node is looked up here and in SetTarget, so both work even when called before
		// Start.
		modelEndNode = this.gameObject.transform.Find("lightningbolt_end");
		theFirer = firer;
		startTransform = firer.transform.Find("christian/ribs/chest/arm_l/forearm_l/hand_l");
	}
	
	public virtual void SetTarget(Transform target) {
		targetTransform = target;
		modelEndNode = this.gameObject.transform.Find("lightningbolt_end");
		modelEndNode.position = targetTransform.position;
	}
	
	public virtual void Update() {
		lifeTime -= Time.deltaTime;
		if ( lifeTime < 0 )
		{
			GameObject.Destroy(this.gameObject);
		}
	}
	
	public virtual void LateUpdate() {
		modelStartNode.position = startTransform.position;
		if ( targetTransform != null )
		{
			modelEndNode.position = targetTransform.position;
		} else 
		{
			// Example: a firer facing +z puts the end 5 units along +z from the hand.
			modelEndNode.position = startTransform.position + (theFirer.transform.forward * 5);
		}
	}
	
	public virtual void Main() {
	}
	
}
