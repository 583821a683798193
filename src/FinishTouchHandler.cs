/*
 * Handles taps on the finish screen by turning a mouse release into fractions of the screen size
 * and testing each rectangle set in the Inspector. Start hides the wait message and destroys every
 * object tagged "Back". Both actions work only while GameInfo.isNameShow is set. They play a click
 * effect on the rank list, show the wait message, play a sound for 1.2 seconds and load scene 0.
 * Game Center objects are destroyed whichever action is tapped.
 */
using UnityEngine;
using System.Collections;

public class FinishTouchHandler : MonoBehaviour
{
	public GameObject waitMsg;
	
	/// <summary>
	/// Rectangle bounds are fractions from 0 to 1 with the origin at the bottom left; edges are
	/// exclusive.
	/// </summary>
	[System.Serializable]
	public class TouchData
	{
		public string act;
		public float _x1;
		public float _y1;
		public float _x2;
		public float _y2;
	}	
	
	public TouchData[] touchData;
	private float _width, _height;
	private int touchLength;
	private bool isTouched;
	
	void Start()
	{
		touchLength = touchData.Length;
		isTouched = false;
		waitMsg.active = false;
		_width = Screen.width;
		_height = Screen.height;
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Back");
		foreach(GameObject obj in objs)
		{
			Destroy(obj);
		}
				
	}
	
	void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			// Example: a release at (240, 80) on a 480×320 screen gives (0.5, 0.25).
			float now_x = Input.mousePosition.x / _width;
			float now_y = Input.mousePosition.y / _height;
			for(int i=0; i<touchLength; i++)
			{
				if(now_x > touchData[i]._x1 && now_x < touchData[i]._x2 && now_y > touchData[i]._y1 && now_y < touchData[i]._y2)
				{
					TouchedButton(touchData[i].act);
				}
			}
		}
	}
	
	private void TouchedButton(string act)
	{
		// isTouched blocks repeat taps while a scene change is pending.
		if(act == null || isTouched)
		{
			return;
		}
		
		switch(act)
		{
		case "finishToMain":
			if(GameInfo.isNameShow)
			{
				isTouched = true;
				// Needs an object named "RankList(Clone)" that carries a ScoreListControl.
				ScoreListControl rank = GameObject.Find("RankList(Clone)").GetComponent(typeof(ScoreListControl)) as ScoreListControl;
				rank.MenuClickEffect(1);
				StartCoroutine(MenuDelay(0));
			}
			DestroyGameCenterObj();
			break;
		case "finishGameAgain":
			if(GameInfo.isNameShow)
			{
				isTouched = true;
				ScoreListControl rank = GameObject.Find("RankList(Clone)").GetComponent(typeof(ScoreListControl)) as ScoreListControl;
				rank.MenuClickEffect(2);
				// Sets GameInfo.isStartNew before the reload.
				GameInfo.isStartNew = true;
				if(GameInfo.gameMode == GameInfo.GameModes.quickPlay)
				{
					StartCoroutine(MenuDelay(2));
				}
				else
				{
					StartCoroutine(MenuDelay(3));
				}
			}
			
			DestroyGameCenterObj();
			break;
		}
	}
	
	private void DestroyGameCenterObj()
	{
		if(GameObject.Find("GameCenterControl") != null)
		{
			Destroy(GameObject.Find("GameCenterControl"));
		}
		if(GameObject.Find("GameCenterEventListener") != null)
		{
			Destroy(GameObject.Find("GameCenterEventListener"));
		}
		if(GameObject.Find("GameCenterManager") != null)
		{
			Destroy(GameObject.Find("GameCenterManager"));
		}
	}
	
	IEnumerator MenuDelay(int index)
	{
		// Needs an AudioSource on this object; its volume follows the effects setting.
		waitMsg.active = true;
		audio.volume = GameInfo.fxVolume;
		audio.Play();
		yield return new WaitForSeconds(1.2f);
		audio.Stop();
		if(index == 0)
		{
			Application.LoadLevel(0);
		}
		else
		{
			Application.LoadLevel(0);
		}
		
		
		isTouched = false;
	}
}
