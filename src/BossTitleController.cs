/*
 * Fades in the Name child, then the Power child one second later. Both fade out three seconds
 * after that, and the title destroys itself six seconds later.
 */
using UnityEngine;
using System.Collections;

public class BossTitleController : MonoBehaviour {
	
	public GameObject Name;
	public GameObject Power;
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		Name = gameObject.transform.FindChild("Name").gameObject;
		Power = gameObject.transform.FindChild("Power").gameObject;
		
		Name.SendMessage("FadeIn");
		yield return new WaitForSeconds(1);
		Power.SendMessage("FadeIn");
		
		yield return new WaitForSeconds(3);
		Power.SendMessage("FadeOut");
		Name.SendMessage("FadeOut");
		
		yield return new WaitForSeconds(6);
		
		Destroy(gameObject);
	}
}
