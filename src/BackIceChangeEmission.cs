/*
 * Fades this renderer's "_Emission" grey level as the shared BackSkyHandler.index advances, but
 * only while the object is visible in arcade mode. One-shot flags make each fade start once per
 * sky cycle: index 3 dims 0.56 to 0.47, index 4 dims 0.47 to 0.35, and index 0 brightens back to
 * 0.56 and re-arms the two dimming steps.
 */
using UnityEngine;
using System.Collections;

public class BackIceChangeEmission : MonoBehaviour
{
	private bool checkVisible;
	private bool checkOne = true;
	private bool checkTwo = true;
	/// <summary>
	/// Starts false so the brighten step at index 0 cannot run until the index-3 dim has run in the
	/// current cycle.
	/// </summary>
	private bool checkThree = false;
	
	void Update()
	{
		if(checkVisible)
		{
			if(BackSkyHandler.index == 3 && checkOne)
			{
				checkOne = false;
				checkThree = true;
				StartCoroutine(ChangeEmission(1));
			}
			else if(BackSkyHandler.index == 4 && checkTwo)
			{
				checkTwo = false;
				StartCoroutine(ChangeEmission(2));
			}
			else if(BackSkyHandler.index == 0 && checkThree)
			{
				checkThree = false;
				StartCoroutine(ChangeEmission(0));
				checkOne = true;
				checkTwo = true;
			}
		}
	}
	
	IEnumerator ChangeEmission(int gubun)
	{
		if(gubun == 0)
		{
			float i = 0.35f;
			while(i <= 0.56f)
			{
				renderer.material.SetColor("_Emission", new Color(i, i, i, 0f));
				// Two yields per step, so each 0.001 change takes two frames; the 0.35 to 0.56
				// ramp is about 210 steps, or about 420 frames.
				yield return true;
				yield return true;
				i += 0.001f;
			}
		}
		else if(gubun == 1)
		{
			float i = 0.56f;
			while(i >= 0.47f)
			{
				renderer.material.SetColor("_Emission", new Color(i, i, i, 0f));
				yield return true;
				yield return true;
				i -= 0.001f;
			}
		}
		else if(gubun == 2)
		{
			float i = 0.47f;
			while(i >= 0.35f)
			{
				renderer.material.SetColor("_Emission", new Color(i, i, i, 0f));
				yield return true;
				yield return true;
				i -= 0.001f;
			}
		}
	}
	
	void OnBecameVisible()
    {
		// checkVisible only changes in arcade mode, so in other modes it stays false and Update
		// does nothing.
		if(GameInfo.gameMode == GameInfo.GameModes.arcade)
		{
			checkVisible = true;
		}
    }
	 
    void OnBecameInvisible()
    {
		if(GameInfo.gameMode == GameInfo.GameModes.arcade)
		{
			checkVisible = false;
		}
    }
}
