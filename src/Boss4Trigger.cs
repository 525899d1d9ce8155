/*
 * Shows the loading-screen transition when a Player-tagged collider enters, then loads the Boss4
 * scene three seconds later.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Boss4Trigger : MonoBehaviour
{
	bool loading;
	public Boss4Trigger()
	{
	}
    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !loading)
        {
            // Set before waiting so repeated entries during the delay do nothing.
            loading = true;
            Instantiate(Resources.Load("Transitions/LoadingScreenEnd"), new Vector3(.5f,.5f,1), Quaternion.identity);
            yield return new WaitForSeconds(3);
            Application.LoadLevel("Boss4");
        }
    }
    public virtual void  Main()
    {
    }
}
