using UnityEngine;

public class MenuTouchHandler : MonoBehaviour
{
	public GameObject bg;
	public GameObject fx;
	public GameObject tilt;
	public GameObject exitSure;
	public GameObject moregames;
	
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
	private MainMenuControl main;
	private bool isTouched;
	
	/// <summary>
	/// Set only on the main menu object; other menu screens leave it null.
	/// </summary>
	private AndroidJavaClass TapJoy;
	
	/// <summary>
	/// Drives the menu screens. Taps matched against Inspector rectangles, or Escape, lead to
	/// MenuMoving, which asks MainMenuControl to show a menu index and destroys this object. Escape
	/// behaviour depends on the object's clone name. Taps are ignored while a popup or confirmation
	/// flag is set. Saving options copies the three sliders' values into GameInfo, then persists
	/// them.
	/// </summary>
	void Start()
	{
		main = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		touchLength = touchData.Length;
		isTouched = false;
		_width = Screen.width;
		_height = Screen.height;
		if(gameObject.name == "MainMenu(Clone)")
		{
			// Calls a static method on an Android Java class to turn the ad view off on the main
			// menu.
			TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
			TapJoy.CallStatic("SetAdViewEnable",false);
		}
	}
	
	void Update()
	{
		// We check for the escape key because that is the equivalent to an android's back button
		if(Input.GetKeyUp(KeyCode.Escape) && !GameInfo.showSure)
		{
			if(gameObject.name == "MainMenu(Clone)")
			{
				GameInfo.showSure = true;
				Instantiate(exitSure);
			}
			else if(gameObject.name == "MainOptions(Clone)")
			{
				MenuMoving(0);
			}
			else if(gameObject.name == "GameChooseMenu(Clone)")
			{
				MenuMoving(0);
			}
		}
		
		// Getting touch
		if(Input.GetMouseButtonUp(0))
		{
			// Get the coordinate of the position of that in screen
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
		// Blocks input after a menu move has started and while GameInfo.isPopUp or
		// GameInfo.showSure is set.
		if(act == null || isTouched || GameInfo.isPopUp || GameInfo.showSure)
		{
			return;
		}
		switch(act)
		{
		case "goToPlayMode":
			MenuMoving(1);
			break;
		case "goToOption":
			MenuMoving(2);
			break;
		case "goToRecord":
			MenuMoving(3);
			break;
		case "goToHelp":
			MenuMoving(4);
			break;
		case "quickPlay":
			MenuMoving(6);
			break;
		case "arcade":
			MenuMoving(7);
			break;
		case "backToMain":
			MenuMoving(0);
			break;
		case "saveOption":
			SaveOptionValue();
			MenuMoving(0);
			break;
		case "more":
			// showSure is set before the overlay appears, so taps and Escape here stay blocked
			// while it remains set.
			GameInfo.showSure = true;
			Instantiate(moregames);
			break;
		}
	}
	
	private void MenuMoving(int index)
	{
		// Destroy takes effect at the end of the frame, so the tap loop keeps running; isTouched
		// stops a second overlapping rectangle from calling MenuControl again.
		isTouched = true;
		main.MenuControl(index);
		Destroy(gameObject);
	}
	
	private void SaveOptionValue()
	{
		// bg, fx and tilt must each carry a SliderControl; its tempSaveVal is copied as the new
		// setting.
		GameInfo.bgVolume = (bg.GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		GameInfo.fxVolume = (fx.GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		GameInfo.tiltValue = (tilt.GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		
		// Runs after GameInfo is updated, so the new values are the ones saved.
		PlayerPrefsX.SetGameData();
	}
	
}
