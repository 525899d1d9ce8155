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
		// Uses the first camera in the list.
		cam = Camera.allCameras[0];
	}

	public virtual void Update()
	{
		float num = Vector3.Distance(((Component)this).transform.position, ((Component)cam).transform.position);
		float num2 = Vector3.Angle(((Component)cam).transform.forward, (((Component)this).transform.position - ((Component)cam).transform.position).normalized);
		// The store shows only while the camera is nearer than minCameraDist and the angle is
		// below minCameraAngle. Otherwise it is hidden every frame.
		if (!(num >= minCameraDist) && !(num2 >= minCameraAngle))
		{
			PlayerData.ShowStore();
		}
		else
		{
			PlayerData.HideStore();
		}
	}
}
