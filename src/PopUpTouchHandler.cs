/*
 * Drives a confirmation or options pop-up shown over the pause menu. Taps are matched to
 * fractional screen rectangles, and Escape is mapped to the cancel action chosen by the object's
 * name. Cancel, back and save destroy the pop-up and show the pause menu again. The confirm
 * actions show the first child as a waiting message, resume through PauseSoundControl and reload
 * scene 0. Every action sets isTouched, so all later input is ignored.
 */
using UnityEngine;
using System.Collections;

public class PopUpTouchHandler : MonoBehaviour {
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
	private float _width;
	private float _height;
	private int touchLength;
	private bool isTouched;
	private GameObject _gameEngine;
	private AudioController ac;
	private GameEngine ge;
	private GameObject pause;
	private GameObject waitMsg;
	private AndroidJavaClass TapJoy;
	
	// Use this for initialization
	void Start () {
		// Calls a static method on an Android Java plugin class to disable its ad view while the
		// pop-up is open.
		TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
        TapJoy.CallStatic("SetAdViewEnable", new object[]{false});
		
		_gameEngine = GameObject.Find("_GameEngine");
		// The pause menu is hidden while the pop-up is up and reactivated by the cancel, back and
		// save actions.
		pause = GameObject.Find("PauseMenu(Clone)");
		pause.active = false;
		ge = _gameEngine.GetComponent(typeof(GameEngine)) as GameEngine;
		ac = _gameEngine.GetComponent(typeof(AudioController)) as AudioController;
		touchLength = touchData.Length;
		if(transform.GetChild(0).transform.gameObject!=null)
		{
			// The first child is taken as the waiting message, shown only by the confirm actions.
			waitMsg = transform.GetChild(0).transform.gameObject;
			waitMsg.active = false;
		}
		_width = Screen.width;
		_height = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(gameObject.name=="PopUpToMain(Clone)")
			{
				TouchedButton("noToMain");
			}
			else if(gameObject.name=="PopUpNewGame(Clone)")
			{
				TouchedButton("noToNew");
			}
			else if(gameObject.name=="PlayOptions(Clone)")
			{
				TouchedButton("backPlay");
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			// Tap position as a screen fraction, checked against each rectangle with strict
			// bounds.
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
		if(act==null || isTouched)
		{
			return;
		}
		switch(act)
		{
			case "yesToNew":
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				GameInfo.isPopUp = false;
				// Set for code that runs after the reload; this handler does not read it.
				GameInfo.isStartNew = true;
				if(waitMsg!=null)
				{
					waitMsg.active = true;
				}
				DestroyGameCenterObj();
				PauseResumeHandler("new");
				break;
			case "noToNew":
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				GameInfo.isPopUp = false;
				pause.active = true;
				Destroy(gameObject);
				break;
			case "yesToMain":
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				GameInfo.isPopUp = false;
				if(waitMsg!=null)
				{
					waitMsg.active = true;
				}
				DestroyGameCenterObj();
				PauseResumeHandler("main");
				break;
			case "noToMain":
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				GameInfo.isPopUp = false;
				pause.active = true;
				Destroy(gameObject);
				break;
			case "backPlay":
				ac.AudioEffectPlayer("menu", 1);
				isTouched = true;
				GameInfo.isPopUp = false;
				pause.active = true;
				Destroy(gameObject);
				break;
			// Options are written to GameInfo and persisted before the pop-up closes.
			case "savePlay":
				SaveOptionValue();
				ac.AudioEffectPlayer("menu", 0);
				isTouched = true;
				GameInfo.isPopUp = false;
				pause.active = true;
				Destroy(gameObject);
				break;
		}
	}
	
	void DestroyGameCenterObj()
	{
		// Each object is looked up by name and destroyed if present; Destroy takes effect at the
		// end of the frame.
		if(GameObject.Find("GameCenterControl")!=null)
		{
			Destroy(GameObject.Find("GameCenterControl"));
		}
		if(GameObject.Find("GameCenterEventListener")!=null)
		{
			Destroy(GameObject.Find("GameCenterEventListener"));
		}
		if(GameObject.Find("GameCenterManager")!=null)
		{
			Destroy(GameObject.Find("GameCenterManager"));
		}
	}
	
	void PauseResumeHandler(string str)
	{
		(GameObject.Find("PauseSound(Clone)").GetComponent(typeof(PauseSoundControl)) as PauseSoundControl).ResetPause(str);
		StartCoroutine(ChangeScene());
	}
	
	IEnumerator ChangeScene()
	{
		// PopUpFinish runs first, then a 0.2 s delay passes before scene 0 is loaded.
		ge.PopUpFinish();
		yield return new WaitForSeconds(.2f);
		Application.LoadLevel(0);
	}
	
	void SaveOptionValue()
	{
		// Each slider's tempSaveVal holds the value picked on screen; SetGameData then persists
		// the three values.
		GameInfo.bgVolume = (GameObject.Find("BG_Slider").GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		GameInfo.fxVolume = (GameObject.Find("FX_Slider").GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		GameInfo.tiltValue = (GameObject.Find("Tilt_Slider").GetComponent(typeof(SliderControl)) as SliderControl).tempSaveVal;
		PlayerPrefsX.SetGameData();
	}
}
