/*
 * Hides the listed truck meshes at start and shows them once a counter passes maxTime, which takes
 * about a hundred frames.
 */
using UnityEngine;

public class TruckAweak : MonoBehaviour
{
	public MeshRenderer[] meshs;

	private float time;

	private bool isAweak;

	private float maxTime = 2f;

	private void Start()
	{
		foreach (MeshRenderer meshRenderer in meshs)
		{
			meshRenderer.enabled = false;
		}
	}

	private void ShowTruck()
	{
		foreach (MeshRenderer meshRenderer in meshs)
		{
			meshRenderer.enabled = true;
		}
		isAweak = true;
	}

	private void Update()
	{
		// The counter grows by a fixed step each frame, not by elapsed seconds.
		time += 0.02f;
		if (time > maxTime && !isAweak)
		{
			ShowTruck();
		}
	}
}
