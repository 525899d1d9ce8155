/*
 * Moves this GUITexture so its center sits on another GUITexture's center.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[Serializable]
public class SelectedOverlay : MonoBehaviour
{
	private GUITexture gui;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}

	public virtual void CenterOver(GUITexture centerGui)
	{
		Vector2 powerOffset = default(Vector2);
		powerOffset.x = centerGui.pixelInset.x + centerGui.pixelInset.width / 2f;
		powerOffset.y = centerGui.pixelInset.y + centerGui.pixelInset.height / 2f;
		// Example: a button 64 wide at x 100 has its center at 132, so an overlay 80 wide moves to
		// x 92. Each axis is written back through a copied Rect because pixelInset returns a
		// struct.
		float corner = powerOffset.x - gui.pixelInset.width / 2f;
		Rect pixelInset = gui.pixelInset;
		pixelInset.x = corner;
		gui.pixelInset = pixelInset;
		corner = powerOffset.y - gui.pixelInset.height / 2f;
		Rect pixelInset2 = gui.pixelInset;
		pixelInset2.y = corner;
		gui.pixelInset = pixelInset2;
	}
}
