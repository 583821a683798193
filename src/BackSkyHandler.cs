/*
 * Scrolls this object left and leapfrogs two sky panels. Once a panel crosses x = 0 it is snapped
 * to 0, the other panel is moved back to sky2's start position, and that panel gets the next
 * texture. The static index that picks the texture is read by BackIceChangeEmission. checkOne and
 * checkTwo alternate, so each panel triggers a swap only once until the other panel has triggered.
 */
using UnityEngine;

public class BackSkyHandler : MonoBehaviour
{
	private Vector3 backSkySlider;
	public GameObject sky1;
	public GameObject sky2;
	private Vector3 sky2Pos;
	/// <summary>
	/// Static values outlive scene loads, so Start resets this to 1.
	/// </summary>
	public static int index = 1;
	private bool checkOne = true;
	private bool checkTwo;
	
	public Texture2D[] quickTex;
	public Texture2D[] arcadeTex;
	
	/// <summary>
	/// Highest index before wrapping to 0: quick play cycles 1, 0, 1, and so on, and needs two
	/// textures. Arcade cycles 1, 2, 3, 4, 0 and needs five.
	/// </summary>
	private int gameModeIndex = 1;
	
	void Start()
	{
		backSkySlider = transform.position + new Vector3(-2f, 0f, 0f);
		index = 1;
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
		{
			gameModeIndex = 1;
			sky1.renderer.material.SetTexture("_MainTex", quickTex[0]);
			sky2.renderer.material.SetTexture("_MainTex", quickTex[1]);
		}
		else
		{
			gameModeIndex = 4;
			sky1.transform.position = new Vector3(sky1.transform.position.x, 4.15f, sky1.transform.position.z);
			sky2.transform.position = new Vector3(sky2.transform.position.x, 4.15f, sky2.transform.position.z);
			sky1.renderer.material.SetTexture("_MainTex", arcadeTex[0]);
			sky2.renderer.material.SetTexture("_MainTex", arcadeTex[1]);
		}
		
		// Captured after the arcade height change, so reset panels keep the raised y of 4.15.
		sky2Pos = sky2.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The target is always 2 units left of the current position, so each frame moves 2 ×
		// deltaTime × 0.2, a steady 0.4 units per second.
		transform.position = Vector3.Lerp(transform.position, backSkySlider, Time.deltaTime * 0.2f);
		backSkySlider = transform.position + new Vector3(-2f, 0f, 0f);
		if(sky2.transform.position.x < 0f && checkOne)
		{
			checkOne = false;
			sky2.transform.position = new Vector3(0f, sky2.transform.position.y, sky2.transform.position.z);
			sky1.transform.position = sky2Pos;
			// Example in arcade: index 1 becomes 2, and the child object on the refreshed panel is
			// shown. Later swaps give 3, then 4, then 0.
			index++;
			if(index > gameModeIndex)
			{
				index = 0;
			}
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
			{
				sky1.renderer.material.SetTexture("_MainTex", quickTex[index]);
			}
			else
			{
				sky1.renderer.material.SetTexture("_MainTex", arcadeTex[index]);
				if(index == 2)
				{
					// The child shown for texture 2 stays visible until its panel passes x = -29,
					// where it is hidden.
					sky1.transform.GetChild(0).transform.gameObject.active = true;
				}
			}
			checkTwo = true;
		}
		if(sky1.transform.position.x < 0f && checkTwo)
		{
			checkTwo = false;
			sky1.transform.position = new Vector3(0f, sky1.transform.position.y, sky1.transform.position.z);
			sky2.transform.position = sky2Pos;
			index++;
			if(index > gameModeIndex)
			{
				index = 0;
			}
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
			{
				sky2.renderer.material.SetTexture("_MainTex", quickTex[index]);
			}
			else
			{
				sky2.renderer.material.SetTexture("_MainTex", arcadeTex[index]);
				if(index == 2)
				{
					sky2.transform.GetChild(0).transform.gameObject.active = true;
				}
			}
			checkOne = true;
		}
		
		// The else-if checks only one panel per frame, with sky1 first.
		if(sky1.transform.position.x < -29f)
		{
			if(sky1.transform.GetChild(0).transform.gameObject.active)
			{
				sky1.transform.GetChild(0).transform.gameObject.active = false;
			}
		}
		else if(sky2.transform.position.x < -29f)
		{
			if(sky2.transform.GetChild(0).transform.gameObject.active)
			{
				sky2.transform.GetChild(0).transform.gameObject.active = false;
			}
		}
		
	}
}
