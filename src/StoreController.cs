/*
 * Each frame, shows the store while the first camera is closer than minCameraDist and this object
 * lies within minCameraAngle degrees of the camera's forward direction, and hides it otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class StoreController : MonoBehaviour
{
	public bool showMenu;

	public Camera cam;

	public float minCameraDist = 5f;

	public float minCameraAngle = 90f;

	public GameObject menu;

	public virtual void Start()
	{
		cam = Camera.allCameras[0];
	}

	public virtual void Update()
	{
		float cameraDist = Vector3.Distance(transform.position, cam.transform.position);
		float cameraAngle = Vector3.Angle(cam.transform.forward, (transform.position - cam.transform.position).normalized);
		if (!(cameraDist >= minCameraDist) && !(cameraAngle >= minCameraAngle))
		{
			PlayerData.ShowStore();
		}
		else
		{
			PlayerData.HideStore();
		}
	}
}
