/*
 * Holds the ship at its start position while the game is ready. Once play has passed 25 seconds,
 * it drifts left and emits smoke puffs every second after a 3-second delay. It plays effect 12
 * once after 35 seconds. Each puff rises briefly beside the ship, then its SmokeControl is told to
 * move back. The ship is destroyed when it leaves view.
 */
using UnityEngine;
using System.Collections;

public class CruiseControl : MonoBehaviour
{
	private Vector3 CruiseSlider;
	private Vector3 originalPosition;
	private float elapsedTime;
	private AudioController ac;
	public GameObject smoke;
	private GameObject instantiatedSmoke;
	private bool justOneCall = true;
	
	private bool createSmoke = true;
	
	void Start()
	{
		CruiseSlider = transform.position + new Vector3(-5f, 0f, 0f);
		originalPosition = transform.position;
		// Needs a "_GameEngine" object carrying an AudioController in the scene.
		ac = GameObject.Find("_GameEngine").GetComponent(typeof(AudioController)) as AudioController;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameInfo.gameState == GameInfo.GameStates.ready)
		{
			transform.position = originalPosition;
		}
		if(GameInfo.gameState == GameInfo.GameStates.play)
		{
			elapsedTime += Time.deltaTime;
			if(elapsedTime > 25f)
			{
				// The target stays 5 units left, so the drift is 5 × 0.2 = 1 unit per second.
				transform.position = Vector3.Lerp(transform.position, CruiseSlider, Time.deltaTime * 0.2f);
				CruiseSlider = transform.position + new Vector3(-5f, 0f, 0f);
				
				if(createSmoke)
				{
					createSmoke = false;
					// The flag keeps InvokeRepeating from being registered again every frame.
					InvokeRepeating("SmokePlay", 3f, 1f);
				}
				
				if(justOneCall)
				{
					if(elapsedTime > 35f)
					{
						justOneCall = false;
						ac.AudioEffectPlayer("effect", 12);
					}	
				}
			}
		}
	}
	
	private void SmokePlay()
	{
		instantiatedSmoke = Instantiate(smoke) as GameObject;
		instantiatedSmoke.transform.position = new Vector3(transform.position.x + 0.27f, 5.9f, transform.position.z);
		StartCoroutine(SmokeUp());
	}
	
	IEnumerator SmokeUp()
	{
		float val = 0.27f;
		// Runs 4 frames (y 5.9, 5.93, 5.96, 5.99), with the puff sliding 0.01 further right each
		// frame.
		for(float i = 5.9f; i < 6f; i += 0.03f)
		{
			instantiatedSmoke.transform.position = new Vector3(transform.position.x + val, i, transform.position.z);
			val += 0.01f;
			yield return true;
		}
		// SmokeUp works on the field, so the prefab must carry a SmokeControl.
		SmokeControl smoke = instantiatedSmoke.GetComponent(typeof(SmokeControl)) as SmokeControl;
		smoke.moveBack = true;
	}
	
	IEnumerator RotateCruise()
	{
		float changeVal = 0;
		while(true)
		{
			for(float i = 355f; i <= 365f; i += 0.2f)
			{
				if(i > 360f)
				{
					changeVal = i - 360f;
				}
				else
				{
					changeVal = i;
				}
				
				Debug.Log(changeVal);
				transform.RotateAround(transform.position, new Vector3(0, 0, 1), changeVal);
				yield return true;
			}
			for(float j = 365f; j >= 355f; j -= 0.2f)
			{
				if(j > 360f)
				{
					changeVal = j - 360f;
				}
				else
				{
					changeVal = j;
				}
				Debug.Log(changeVal);
				transform.RotateAround(transform.position, new Vector3(0, 0, 1), changeVal);
				yield return true;
			}
		}
	}
	
	void OnBecameInvisible()
	{
		// Stops the repeating SmokePlay before the object goes away.
		CancelInvoke();
		Destroy(gameObject);
	}
}
