/*
 * Runs a full-screen panel whose buttons are rectangles given as screen fractions. A released tap
 * is tested against every rectangle, and the action string of each rectangle it hits is
 * dispatched. The back action or the Escape key clears GameInfo.showSure and destroys the panel.
 * The other handled actions open a web page in the system browser.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	[System.Serializable]
	public class TouchData
	{
		public string act;
		public float _x1;
		public float _y1;
		public float _x2;
		public float _y2;
	}
	/// <summary>
	/// Hit areas are set in the Inspector. Each bound is a fraction of the screen from 0 to 1, with
	/// y measured from the bottom, as in Input.mousePosition.
	/// </summary>
	public TouchData[] touchData;
	private int touchLength;	
	private float _width;
	private float _height;
	private bool isTouched;
	
	private float _defaultWidth = 480;
	private float _defaultHeight = 320;
	
	
	// Use this for initialization
	void Start () {
		touchLength = touchData.Length;
		
		// Screen size is read only once, so taps are always normalized against the size at Start.
		_width = Screen.width;
		_height = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			isTouched = true;
			GameInfo.showSure = false;
			Destroy(gameObject);
		}
		if(Input.GetMouseButtonUp(0))
		{
			// Normalizes the tap: on a 960x640 screen, a release at (480,160) gives (0.5,0.25),
			// which hits an area spanning 0.4–0.6 by 0.2–0.3. Bounds are strict, so a tap exactly
			// on an edge misses, and overlapping areas all fire.
			float x_temp = Input.mousePosition.x / _width;
			float y_temp = Input.mousePosition.y / _height;
			for(int k=0; k<touchLength; k++)
			{
				if(x_temp>touchData[k]._x1 && x_temp<touchData[k]._x2
				&& y_temp>touchData[k]._y1 && y_temp<touchData[k]._y2)
				{
					TouchedButton(touchData[k].act);
				}
			}
		}
	}
	
	void TouchedButton(string act)
	{
		// isTouched blocks every later action once the panel is closing. The link actions don't
		// set it, so each tap on them opens the page again.
		if(act==null || isTouched)
		{
			return;
		}
		switch(act)
		{
			case "back":
				isTouched = true;
				GameInfo.showSure = false;
				Destroy(gameObject);
				break;
			case "clickHome":
				Application.OpenURL("http://www.velvotia.com/");
				break;
			case "eggfarm":
				Application.OpenURL("https://market.android.com/details?id=com.lanbeto.eggfarm&feature=more_from_developer#?t=W251bGwsMSwyLDEwMiwiY29tLnJhbmFzb2Z0LmVnZ2Zhcm0iXQ../");
				break;
			case "poly":
				Application.OpenURL("https://market.android.com/details?id=com.lanbeto.polyhd&feature=search_result#?t=W251bGwsMSwyLDEsImNvbS5yYW5hc29mdC5wb2x5aGQiXQ../");
				break;
			// These two actions are accepted but do nothing.
			case "hoprace":
				break;
			case "tapcoon":
				break;
		}
	}
}
