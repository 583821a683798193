/*
 * Handles two buttons of a settings panel laid out for a 480×320 screen. One sends every slider to
 * its middle step; the other returns the sliders to the values stored in GameInfo. Each button
 * also calls the current scene's audio hook and moves the check mark over itself. In scene index 0
 * that hook is MainMenuControl, and in any other scene it is the component on _GameEngine, so only
 * the one matching the scene is looked up.
 */
using UnityEngine;

public class ResetTouchHandler : MonoBehaviour {
	private float _width;
	private float _height;
	public GameObject check;
	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;
	private MainMenuControl mmc;
	private AudioController ac;
	private GameObject bgSlider;
	private GameObject fxSlider;
	private GameObject tiltSlider;
	
	// Use this for initialization
	void Start () {
		if (Application.loadedLevel == 0) {
			mmc = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		} else {
			ac = GameObject.Find("_GameEngine").GetComponent(typeof(AudioController)) as AudioController;
		}
		// All three sliders must exist by name when Start runs, because they are not looked up
		// again.
		bgSlider = GameObject.Find ("BG_Slider");
		fxSlider = GameObject.Find ("FX_Slider");
		tiltSlider = GameObject.Find ("Tilt_Slider");
		_width = Screen.width;
		_height = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0)) {
			float _x = Input.mousePosition.x/_width;
			float _y = Input.mousePosition.y/_height;
			TouchedButton (_x,_y);
		}
	}
	
	void TouchedButton (float _x,float _y) {
		// Both boxes span 0.35–0.44 of the screen height measured from the bottom; this one covers
		// 0.45–0.64 of the width.
		if (_x> 0.45f && _x < 0.64f && _y> 0.35f && _y < 0.44f) {
			if (Application.loadedLevel == 0) {
				mmc.MenuClickAudio(1);
			} else {
				ac.AudioEffectPlayer("menu",0);
			}
			
			float rateWidth = _width/_defaultWidth;
			float rateHeight = _height/_defaultHeight;
			GUITexture checkTexture = check.GetComponent<GUITexture>();
			// Layout values are in 480×320 units and are scaled by the screen size read in Start.
			// At 960×640 the check mark lands at (556, 226) and is 80×80.
			float xValue = 278f*rateWidth;
			float yValue = 113f*rateHeight;
			float widthValue = 40f*rateWidth;
			float heightValue = 40f*rateHeight;
			checkTexture.pixelInset = new Rect(xValue,yValue,widthValue,heightValue);

			(bgSlider.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue();
			(fxSlider.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue();
			(tiltSlider.GetComponent(typeof(SliderControl)) as SliderControl).ResetSliderValue();
		}
		if (_x> 0.73f && _x < 0.86f && _y> 0.35f && _y < 0.44f) {
			if (Application.loadedLevel == 0) {
				mmc.MenuClickAudio(1);
			} else {
				ac.AudioEffectPlayer("menu",0);
			}
			float rateWidth = _width/_defaultWidth;
			float rateHeight = _height/_defaultHeight;
			GUITexture checkTexture = check.GetComponent<GUITexture>();
			float xValue = 388f*rateWidth;
			float yValue = 113f*rateHeight;
			float widthValue = 40f*rateWidth;
			float heightValue = 40f*rateHeight;
			checkTexture.pixelInset = new Rect(xValue,yValue,widthValue,heightValue);

			(bgSlider.GetComponent(typeof(SliderControl)) as SliderControl).ReturnSliderValue();

			(fxSlider.GetComponent(typeof(SliderControl)) as SliderControl).ReturnSliderValue();

			(tiltSlider.GetComponent(typeof(SliderControl)) as SliderControl).ReturnSliderValue();
		}
	}
}
