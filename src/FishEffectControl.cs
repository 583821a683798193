/*
 * Each time the object is enabled, it grows from scale 7 to 14 in 0.5 steps, one per frame, then
 * deactivates.
 */
using UnityEngine;
using System.Collections;

public class FishEffectControl : MonoBehaviour
{	
	void OnEnable()
	{
		transform.localScale = new Vector3(7, 7, 1);
		StartCoroutine(FishEffect());
	}
	
	IEnumerator FishEffect()
	{
		for(float i = 7; i <= 14; i += 0.5f)
		{
			transform.localScale = new Vector3(i, i, 1);
			yield return true;
		}
		transform.gameObject.active = false;
	}
}
