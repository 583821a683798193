/*
 * Runs the countdown shown before play. Start makes the material transparent, and after a
 * one-second delay CountDown ticks once a second. The ticks swap in the 3, 2, 1 and start
 * textures, play a sound, and call GameEngine.BetweenPlay on 2 and 1. The last tick starts
 * DestroyCount, which after another second calls GamePlayStart and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class StartCountControl : MonoBehaviour 
{
	public Texture2D count3;
	public Texture2D count2;
	public Texture2D count1;
	public Texture2D startText;
	
	private Vector2 offset = Vector2.zero;
	private GameEngine ge;
	private AudioController ac;
	
	/// <summary>
	/// Starts at 4 because each tick decrements first, so the first tick shows 3.
	/// </summary>
	private int startCount = 4;
	private bool canCount = true;
	
	// Use this for initialization
	void Start () 
	{
		GameObject go = GameObject.Find("_GameEngine");
		ge = go.GetComponent(typeof(GameEngine)) as GameEngine;
		ac = go.GetComponent(typeof(AudioController)) as AudioController;
		renderer.material.SetTexture("_MainTex",count3);
		
		StartCoroutine(DelayStartTiming());
		
		Color color = renderer.material.color;
		color.a = 0;
		renderer.material.color = color;
		
		startCount = 4;
		canCount = true;
	}
	
	IEnumerator DelayStartTiming()
	{
		yield return new WaitForSeconds(1);
		// The first CountDown runs one second after this call, two seconds after Start, then every
		// second.
		InvokeRepeating("CountDown",1,1);
	}
	
	void CountDown()
	{
		if(canCount)
		{
			startCount--;
			
			if(startCount == 3)
			{
				Color color = renderer.material.color;
				// Alpha 128/255 makes the countdown half-transparent from the first tick on.
				color.a = 128/(float)255;
				renderer.material.color = color;
				renderer.material.SetTexture("_MainTex",count3);
			}
			else if(startCount == 2)
			{
				renderer.material.SetTexture("_MainTex",count2);
				ge.BetweenPlay(1);
			}
			else if(startCount == 1)
			{
				renderer.material.SetTexture("_MainTex",count1);
				ge.BetweenPlay(2);
			}
			else if(startCount == 0)
			{
				renderer.material.SetTexture("_MainTex",startText);
				
				transform.localScale = new Vector3(0.4f,0.1f,0.1f);
				
				StartCoroutine(DestroyCount());
			}
			
			// Sound 0 plays on 3, 2 and 1, and sound 1 plays on start; a tick after zero matches
			// no branch and does nothing.
			if(startCount > 0)
			{
				ac.AudioEffectPlayer("effect",0);
			}
			else if(startCount == 0)
			{
				ac.AudioEffectPlayer("effect",1);
			}
		}
	}
	
	
	/// <summary>
	/// Steps through sprite-sheet cells, holding each one for four frames. Index 3 walks a 2 by 2
	/// grid and then starts DestroyCount; any other index walks the four cells of that row in a 4
	/// by 4 grid.
	/// </summary>
	IEnumerator PlayNumberAni(int index)
	{
		if(index == 3)
		{
			for (int k = 0; k < 2; k++) 
			{
				for (int i = 0; i < 2; i++) 
				{
					PlayTexAni(2,2,k,i,1,1);
					yield return true;	
					yield return true;	
					yield return true;	
					yield return true;	
				}
			}
			
			StartCoroutine(DestroyCount());
		}
		else
		{
			for (int i = 0; i < 4; i++) 
			{
				PlayTexAni(4,4,index,i,1,1);
				yield return true;	
				yield return true;	
				yield return true;	
				yield return true;	
			}
		}
	}
	
	
	IEnumerator DestroyCount()
	{
		yield return new WaitForSeconds(1);
		ge.GamePlayStart();
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Sets the UV scale to one cell and the offset to the chosen cell. With totalCells 1, index
	/// stays below 1, so uIndex and vIndex are 0. Example: PlayTexAni(4,4,1,2,1,1) gives size 0.25
	/// and offset (0.5, 1-0.25-0.25 = 0.5), since V counts up from the bottom.
	/// </summary>
	public void PlayTexAni(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) 
	{
		float index = Time.time * fps;
		index = index % totalCells;
		
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		int uIndex = (int)(index % colCount);
		int vIndex = (int)(index / colCount);
		
		offset = new Vector2 ((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);	
	}
}
