/*
 * Drives a confirmation pop-up that slides up from below the screen; its GameObject name selects
 * reset (gubun 0) or exit (gubun 1). Taps are tested against two fixed screen-fraction boxes. The
 * left box confirms, either wiping all PlayerPrefs and the shown name or quitting the application,
 * and the right box cancels. Every close path runs HidePopUp, which slides the panel down, clears
 * the GameInfo pop-up flags and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ResetControl : MonoBehaviour {
	
	private float _width;
	private float _height;
	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;
	private int gubun;
	private MainMenuControl mmc;
	
	// Use this for initialization
	void Start () {
		mmc = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		
		StartCoroutine(ShowPopUp());
		_width = Screen.width;
		_height = Screen.height;		
		GameInfo.showReset = true;
		// Names other than these two leave gubun at its default 0, which gives the reset
		// behaviour.
		if (gameObject.name == "ResetAreYouSure(Clone)") {
			gubun = 0;
		} else if ( gameObject.name == "ExitAreYouSure(Clone)"){
			gubun = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (gubun == 0 && GameInfo.showReset) {
				mmc.MenuClickAudio(1);
				StartCoroutine(HidePopUp());
			} else if ( gubun == 1 && GameInfo.showSure) {
				mmc.MenuClickAudio(1);
				StartCoroutine(HidePopUp());
			}
		}		
		if (Input.GetMouseButtonUp(0)) {
			// The mouse position is divided by the size read in Start, giving 0–1 fractions
			// measured from the bottom-left corner.
			float _x = Input.mousePosition.x/_width;
			float _y = Input.mousePosition.y/_height;
			TouchedButton (_x,_y,gubun);
		}
	}
	
	void TouchedButton(float _x,float _y,int gubun) {
		if (_x>0.3f && _x <0.43f && _y>0.04f && _y < 0.12f) {
			if (gubun == 0) {
				mmc.MenuClickAudio(1);
				PlayerPrefsX.ClearAllData();
				GameInfo.playerName = "Name";
				GameObject.Find("Record(Clone)").GetComponent<RecordController>().yourName.guiText.text = "Name";
				
				StartCoroutine(HidePopUp());
			} else {
				Application.Quit();
			}
		}
		if (_x>0.57f&&_x <0.66f && _y>0.04f && _y<0.12f) {
			mmc.MenuClickAudio(1);
			StartCoroutine(HidePopUp());
		}
	}
	
	IEnumerator ShowPopUp() {		
		float _rateX = Screen.width/_defaultWidth;
		float _rateY = Screen.height/_defaultHeight;
		float _reX = 56*_rateX;
		float _reW = 360*_rateX;
		float _reH = 105*_rateY;
		float limitY = -110*_rateY;
		float stepY = 10*_rateY;		
		// At 480×320 both rates are 1, so the panel's y goes -110, -100, … 0: twelve frames of 10
		// pixels each.
		for ( float i=limitY ; i <= 0 ; i += stepY) {
			guiTexture.pixelInset = new Rect(_reX,i,_reW,_reH);
			yield return true;
		}
	}
	
	IEnumerator HidePopUp() {
		float _rateX = Screen.width/_defaultWidth;
		float _rateY = Screen.height/_defaultHeight;
		float _reX = 56*_rateX;
		float _reW = 360*_rateX;
		float _reH = 105*_rateY;
		float limitY = -110*_rateY;
		float stepY = 10*_rateY;
		for ( float i=0 ; i >= limitY ; i -= stepY) {
			guiTexture.pixelInset = new Rect(_reX,i,_reW,_reH);
			yield return true;
		}
		GameInfo.isPopUp = false;
		GameInfo.showSure = false;
		GameInfo.showReset = false;	
		Destroy(gameObject);
	}
}
