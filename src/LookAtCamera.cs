/*
 * Turns the object to face "MainCamera" every 0.2 seconds instead of every frame.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	private Transform targetCam;
	
	void Start()
	{
		targetCam = GameObject.Find("MainCamera").transform;
		InvokeRepeating("LooKAtCam", 0.01f, 0.2f);
	}
	
	private void LooKAtCam()
	{
		transform.LookAt(targetCam);
	}
}
