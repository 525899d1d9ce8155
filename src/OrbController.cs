/*
 * Once FindPlayer runs, each LateUpdate eases the orb toward the Player-tagged object's left hand
 * bone and narrows the main camera's field of view toward 10. FindPlayer finds the bones by
 * hierarchy path and the camera by the MainCamera tag.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class OrbController : MonoBehaviour
{
	private bool findingPlayer;

	public Transform playerTarget;

	public Transform playerHeadTransform;

	public Camera mainCam;

	public virtual void LateUpdate()
	{
		if (findingPlayer && playerTarget != null)
		{
			// Lerping by deltaTime closes that fraction of the remaining gap each frame, so the
			// orb slows as it nears the hand.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, playerTarget.position, Time.deltaTime);
			if (mainCam != null)
			{
				mainCam.fieldOfView = Mathf.Lerp(mainCam.fieldOfView, 10f, Time.deltaTime);
			}
		}
	}

	public virtual void FindPlayer()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerTarget = player.transform.Find("christian/ribs/chest/arm_l/forearm_l/hand_l");
		playerHeadTransform = player.transform.Find("christian/ribs/chest/neck/head");
		findingPlayer = true;
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mainCam = (Camera)mainCamera.GetComponent(typeof(Camera));
	}
}
