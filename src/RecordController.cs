/*
 * Shows the record screen: two score tables read from PlayerPrefs on each OnGUI pass, the player's
 * name, and buttons hit-tested as screen fractions. The name button opens the on-screen keyboard,
 * and Update polls it until it is done, then stores the cleaned name. Reset raises a confirmation
 * object and sets GameInfo.isPopUp, which blocks every button here until other code clears it.
 * Back, by tap or Escape, calls MenuControl(0) on the MainMenuControl found at Start and destroys
 * this screen.
 */
using UnityEngine;
using UnionAssets.FLE;

public class RecordController : MonoBehaviour {
	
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
	
	/// <summary>
	/// Reference layout size. _rateX and _rateY scale its pixel positions; a 960x640 screen gives 2
	/// and 2.
	/// </summary>
	private float _defaultWidth = 480;
	private float _defaultHeight = 320;
	
	private float _rateX;
	private float _rateY;
	
	private float _width;
	private float _height;
	
	private int touchLength;
	
	public GameObject sure;
	public GameObject yourName;
	
	private MainMenuControl main;
	private bool isTouched;
	
	private TouchScreenKeyboard keyboard;
	private bool openKeyboard = false;
	
	public GUISkin _skin;
	
	// Use this for initialization
	void Start () {
		yourName.guiText.text = GameInfo.playerName;
		main = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		touchLength = touchData.Length;
		
		_rateX = Screen.width/_defaultWidth;
		_rateY = Screen.height/_defaultHeight;
		
		_width = Screen.width;
		_height = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape is ignored while a confirmation or reset dialog is showing, or when this
			// object has any other name.
			if(!GameInfo.showSure && gameObject.name=="Record(Clone)" && !GameInfo.showReset)
			{
				isTouched = true;
				main.MenuControl(0);
				Destroy(gameObject);
			}
		}
		// Checked every frame once opened; the name is saved once, when the keyboard is done.
		if(openKeyboard)
		{
			if(keyboard!=null && keyboard.done)
			{
				openKeyboard = false;
				// A null text leaves the stored name unchanged and only redraws it.
				if(keyboard.text==null)
				{
					yourName.guiText.text = GameInfo.playerName;
				}
				else
				{
					// Commas and bars are removed because they are the field and entry separators
					// of the stored score strings that OnGUI splits.
					GameInfo.playerName = keyboard.text.Replace(",", "").Replace("|", "");
					yourName.guiText.text = GameInfo.playerName;
					PlayerPrefsX.SetGameData();
					// isFirst is written only once, the first time a name is saved.
					if(!PlayerPrefs.HasKey("isFirst"))
					{
						PlayerPrefs.SetInt("isFirst", 1);
					}
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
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
		// GameInfo.isPopUp blocks every button while the reset confirmation is up.
		if(act==null || isTouched || GameInfo.isPopUp)
		{
			return;
		}
		switch(act)
		{
			case "backToMain":
				isTouched = true;
				main.MenuControl(0);
				Destroy(gameObject);
				break;
			case "reset":
				GameInfo.showReset = true;
				main.MenuClickAudio(1);
				Instantiate(sure);
				GameInfo.isPopUp = true;
				break;
			case "name":
				// The keyboard starts with the current name; Update picks up the result.
				keyboard = TouchScreenKeyboard.Open(GameInfo.playerName, TouchScreenKeyboardType.ASCIICapable);
				openKeyboard = true;
				break;
			case "gameCenter":
				// The all-time QuickPlay leaderboard is shown only when GameInfo.gameCenter is
				// set; otherwise the tap does nothing.
				if(GameInfo.gameCenter)
				{
					GameCenterBinding.showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope.AllTime, "QuickPlay");
				}
				break;
		}
	}
	
	
	void OnGUI()
	{
		GUI.skin = _skin;
		// Entries are separated by '|' and fields by ','; field 0 is the name and field 1 the
		// score. The loop stops one short of the array length, so the final element is never
		// drawn.
		string[] _strArray1 = PlayerPrefsX.GetStringArray("ArcadeScore", '|');
		// Rows start at 91 layout pixels and step by 15. With _rateY 2, the third row sits at
		// 182+60=242.
		float _strPos = 91*_rateY;
		for(int i=0; i<_strArray1.Length-1; i++)
		{
			string[] _strArray = _strArray1[i].Split("," [0]);
			// Screens wider than 480 use the "Double" label style. Label heights stay fixed at 19
			// or 18 pixels and are not scaled.
			if(Screen.width>_defaultWidth)
			{
				GUI.Label(new Rect(95*_rateX, _strPos, 15*_rateX, 19), (i+1).ToString(), "Double");
				GUI.Label(new Rect(114*_rateX, _strPos, 68*_rateX, 19), _strArray[0], "Double");
				// The score's x moves left 3 layout pixels per extra digit, from 190 for one digit
				// to 181 for four; "250" is drawn at 184*_rateX. Scores of any other length are
				// not drawn.
				if(_strArray[1].Length==1)
				{
					GUI.Label(new Rect(190*_rateX, _strPos, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==2)
				{
					GUI.Label(new Rect(187*_rateX, _strPos, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==3)
				{
					GUI.Label(new Rect(184*_rateX, _strPos, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==4)
				{
					GUI.Label(new Rect(181*_rateX, _strPos, 30*_rateX, 19), _strArray[1], "Double");
				}
			}
			else
			{
				GUI.Label(new Rect(95*_rateX, _strPos, 15*_rateX, 19), (i+1).ToString());
				GUI.Label(new Rect(114*_rateX, _strPos, 68*_rateX, 19), _strArray[0]);
				if(_strArray[1].Length==1)
				{
					GUI.Label(new Rect(190*_rateX, _strPos, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==2)
				{
					GUI.Label(new Rect(187*_rateX, _strPos, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==3)
				{
					GUI.Label(new Rect(184*_rateX, _strPos, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==4)
				{
					GUI.Label(new Rect(181*_rateX, _strPos, 30*_rateX, 19), _strArray[1]);
				}
			}
			_strPos += 15*_rateY;
		}
		// The second table starts at x 268, with the same format and row spacing, and its score x
		// runs from 360 down to 351.
		string[] _strArray2 = PlayerPrefsX.GetStringArray("QuickScore", '|');
		float _strPos2 = 91*_rateY;
		for(int i=0; i<_strArray2.Length-1; i++)
		{
			string[] _strArray = _strArray2[i].Split("," [0]);
			if(Screen.width>_defaultWidth)
			{
				GUI.Label(new Rect(268*_rateX, _strPos2, 15*_rateX, 18), (i+1).ToString(), "Double");
				GUI.Label(new Rect(284*_rateX, _strPos2, 68*_rateX, 18), _strArray[0], "Double");
				if(_strArray[1].Length==1)
				{
					GUI.Label(new Rect(360*_rateX, _strPos2, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==2)
				{
					GUI.Label(new Rect(357*_rateX, _strPos2, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==3)
				{
					GUI.Label(new Rect(354*_rateX, _strPos2, 30*_rateX, 19), _strArray[1], "Double");
				}
				else if(_strArray[1].Length==4)
				{
					GUI.Label(new Rect(351*_rateX, _strPos2, 30*_rateX, 19), _strArray[1], "Double");
				}
				
			}
			else
			{
				GUI.Label(new Rect(268*_rateX, _strPos2, 15*_rateX, 18), (i+1).ToString());
				GUI.Label(new Rect(284*_rateX, _strPos2, 68*_rateX, 18), _strArray[0]);
				if(_strArray[1].Length==1)
				{
					GUI.Label(new Rect(360*_rateX, _strPos2, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==2)
				{
					GUI.Label(new Rect(357*_rateX, _strPos2, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==3)
				{
					GUI.Label(new Rect(354*_rateX, _strPos2, 30*_rateX, 19), _strArray[1]);
				}
				else if(_strArray[1].Length==4)
				{
					GUI.Label(new Rect(351*_rateX, _strPos2, 30*_rateX, 19), _strArray[1]);
				}				
			}
			_strPos2 += 15*_rateY;
		}
	}
}
