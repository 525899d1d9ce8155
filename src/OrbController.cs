using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class OrbController : MonoBehaviour
{
	private bool findingPlayer;

	public Transform playerTarget;

	public Transform playerHeadTransform;

	public Camera mainCam;

	/// <summary>
	/// Each frame the orb moves a deltaTime fraction of the remaining distance toward the left
	/// hand, so it slows as it nears. The field of view eases toward 10 the same way.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (findingPlayer && (Object)playerTarget != (Object)null)
		{
			((Component)this).gameObject.transform.position = Vector3.Lerp(((Component)this).gameObject.transform.position, playerTarget.position, Time.deltaTime);
			if ((Object)mainCam != (Object)null)
			{
				mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, 10f, Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Starts the fly-in. The bone paths must match the player rig; otherwise Find returns null and
	/// LateUpdate does nothing.
	/// </summary>
	public virtual void FindPlayer()
	{
		GameObject val = GameObject.FindGameObjectWithTag("Player");
		playerTarget = val.transform.Find("christian/ribs/chest/arm_l/forearm_l/hand_l");
		playerHeadTransform = val.transform.Find("christian/ribs/chest/neck/head");
		findingPlayer = true;
		GameObject val2 = GameObject.FindGameObjectWithTag("MainCamera");
		mainCam = (Camera)(object)val2.GetComponent(typeof(Camera));
	}
}
