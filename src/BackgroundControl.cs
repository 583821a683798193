/*
 * Scrolls left at a steady 0.2 units per second (2 × deltaTime × 0.1) and jumps back to x = 38.56
 * after passing x = -31.
 */
using UnityEngine;

public class BackgroundControl : MonoBehaviour {
	
	private Vector3 backSkySlider;
	private bool checkOne = true;
	
	void Start()
	{
		backSkySlider = transform.position + new Vector3(-2f, 0f, 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = Vector3.Lerp(transform.position, backSkySlider, Time.deltaTime * 0.1f);
		backSkySlider = transform.position + new Vector3(-2f, 0f, 0f);
		if(transform.position.x < -31f && checkOne)
		{
			checkOne = false;
			// The wrap also resets y and z to 0.
			transform.position = new Vector3(38.56111f, 0f, 0f);
			checkOne = true;
		}
	}
}
