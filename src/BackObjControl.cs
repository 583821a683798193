/*
 * During play, counts elapsed time and, in arcade mode after 3 seconds, sends pelicans across one
 * at a time, alternating sides. Each pelican is spawned 3 seconds after it is armed, is destroyed
 * once it passes x = ±8.5, and its removal arms the opposite side. After 10 seconds of play the
 * cruise prefab is spawned once, unless GameInfo.oldGeneration is set.
 */
using UnityEngine;
using System.Collections;

public class BackObjControl : MonoBehaviour
{
	public GameObject cruise;
	public GameObject pelicanLeft;
	private GameObject instantiatedPelicanLeft;
	public GameObject pelicanRight;
	private GameObject instantiatedPelicanRight;
	private float elapsedTime;
	
	private bool isCruise = true;
	
	/// <summary>
	/// The right pelican is armed first; two is set only when the right one leaves, and one only
	/// when the left one leaves.
	/// </summary>
	private bool one = true;
	private bool two = false;
	
	void Update()
	{
		if(GameInfo.gameState == GameInfo.GameStates.play)
		{
			elapsedTime += Time.deltaTime;
			if(GameInfo.gameMode == GameInfo.GameModes.arcade)
			{
				if(elapsedTime > 3f)
				{
					if(instantiatedPelicanRight == null && one)
					{
						// The flag is cleared before the coroutine starts because the instance
						// stays null during the 3-second wait, and Update would otherwise start a
						// new coroutine every frame.
						one = false;
						StartCoroutine(PelicanCreate(1));
					}
					if(instantiatedPelicanLeft == null && two)
					{
						two = false;
						StartCoroutine(PelicanCreate(0));
					}
				}
				
				if(instantiatedPelicanRight != null)
				{
					// A right-side pelican is destroyed past x = -8.5 and a left-side one past x =
					// 8.5.
					if(instantiatedPelicanRight.transform.position.x < -8.5)
					{
						two = true;
						Destroy(instantiatedPelicanRight);
					}
				}
				if(instantiatedPelicanLeft != null)
				{
					if(instantiatedPelicanLeft.transform.position.x > 8.5)
					{
						one = true;
						Destroy(instantiatedPelicanLeft);
					}
				}
			}
			
			if(elapsedTime > 10f && isCruise)
			{
				isCruise = false;
				if(!GameInfo.oldGeneration)
				{
					Instantiate(cruise);
				}
			}
		}
	}
	
	IEnumerator PelicanCreate(int index)
	{
		yield return new WaitForSeconds(3f);
		if(index == 0)
		{
			instantiatedPelicanLeft = Instantiate(pelicanLeft) as GameObject;
		}
		else
		{
			instantiatedPelicanRight = Instantiate(pelicanRight) as GameObject;
		}
	}
}
