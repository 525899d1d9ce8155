using UnityEngine;
using System.Collections;

[System.Serializable]
public class GruntPunchAttackController : MonoBehaviour {
	// set from editor/inspector
	public int punchSpeed = 1;			// the foot's velocity when punched...
	public float punchHitTime = .2f;	// how long until the grunt hits
	public float punchTime = .4f;		// how long until the grunt is done punching again
	public int punchRadius = 3;			// how close does the player have to be to get hit
	public int punchHitPoints = 10;		// how much player loses
 
  	public bool busy; // don't want to stand there punching player after we knock them dead, etc...
	
	// reset the busy flag
	public void start() {
		busy = false;
	}
	
	/// <summary>
	/// busy is set before any yield so overlapping calls, sent every frame in range, do nothing
	/// until punchTime passes.
	/// </summary>
	public IEnumerator AttackPlayer() {
		// grunts attack one at a time - first run valid...
		if (busy) {yield break;}
		busy = true;
		
		// animate grunt
		animation.CrossFadeQueued("grunt_attack_melee", 0.1f, QueueMode.PlayNow);
		yield return new WaitForSeconds(punchHitTime);
		
		// see if got player
		GameObject player = GameObject.FindWithTag("Player");
	
    // The hit is checked once punchHitTime has passed, against the player's position then.
    if (Vector3.Distance(player.transform.position, gameObject.transform.position) < punchRadius) {
      // get hit
      player.SendMessage("GotHit", punchHitPoints);
    }
			
		// grunts can't attack right away again, rest out the rest of punchTime
		yield return new WaitForSeconds(punchTime - punchHitTime);
		
		busy = false;
	}
}
