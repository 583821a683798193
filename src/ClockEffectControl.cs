/*
 * Each time the object is enabled, it grows from scale 7 to 12 in 0.5 steps, one per frame, then
 * deactivates.
 */
using UnityEngine;
using System.Collections;

public class ClockEffectControl : MonoBehaviour
{	
	void OnEnable()
	{
		transform.localScale = new Vector3(7, 7, 1);
		StartCoroutine(ClockEffect());
	}
	
	IEnumerator ClockEffect()
	{
		for(float i = 7; i <= 12; i += 0.5f)
		{
			transform.localScale = new Vector3(i, i, 1);
			yield return true;
		}
		transform.gameObject.active = false;
	}
}
