/*
 * A draggable seal on a GUITexture bar picks one of five settings for background volume, effects
 * volume or tilt, chosen by action. Its position is kept as currentValue on a 0–6 scale that
 * Update rounds to whole steps. Steps 1–5 map to the settings, and the ends 0 and 6 count as 1 and
 * 5. Start and ReturnSliderValue turn a GameInfo value into a step, the release handlers turn the
 * step back into tempSaveVal, and only the effects slider writes its result into GameInfo.
 */
using UnityEngine;

public class SliderControl : MonoBehaviour {

	private float maxValue = 6f;
	public GUITexture sliderBar;
	public GUITexture sliderWidget;

	private float minValue = 0f;
	private float currentValue=0f;
	/// <summary>
	/// Holds the setting picked by the last release: 0, 0.25, 0.5, 0.75 or 1 for volumes, and 1.5
	/// to 3.5 in steps of 0.5 for tilt.
	/// </summary>
	public float tempSaveVal=0f;

	private bool connectedToMouse = false;
	/// <summary>
	/// originalX and originalMouseX record where the widget centre and the pointer were when the
	/// drag began. Update moves the widget by the pointer's change since then.
	/// </summary>
	private float originalX;
	private float originalMouseX;
	private float currentX;
	private float halfWidgetWidth;

	public Texture2D aniSeal;
	public Texture2D defaultSeal;

	public string action;

	private MainMenuControl mmc;
	private AudioController ac;
	
	void Start()
	{
		if (action == "BG") {
			// Matching uses exact float equality, so only these five stored values select a step.
			// Any other value leaves currentValue at 0, and the widget is then placed at the bar's
			// left edge below.
			if (GameInfo.bgVolume == 0.0f) {
				currentValue = 1f;
			} else if (GameInfo.bgVolume == 0.25f) {
				currentValue = 2f;
			} else if (GameInfo.bgVolume == 0.5f) {
				currentValue = 3f;
			} else if (GameInfo.bgVolume == 0.75f) {
				currentValue = 4f;
			} else if (GameInfo.bgVolume == 1f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.bgVolume;
		} else if (action == "FX") {
			if (GameInfo.fxVolume == 0.0f) {
				currentValue = 1f;
			} else if (GameInfo.fxVolume == 0.25f) {
				currentValue = 2f;
			} else if (GameInfo.fxVolume == 0.5f) {
				currentValue = 3f;
			} else if (GameInfo.fxVolume == 0.75f) {
				currentValue = 4f;
			} else if (GameInfo.fxVolume == 1f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.fxVolume;
		} else if (action == "Tilt") {
			if (GameInfo.tiltValue == 1.5f) {
				currentValue = 1f;
			} else if (GameInfo.tiltValue == 2f) {
				currentValue = 2f;
			} else if (GameInfo.tiltValue == 2.5f) {
				currentValue = 3f;
			} else if (GameInfo.tiltValue == 3f) {
				currentValue = 4f;
			} else if (GameInfo.tiltValue == 3.5f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.tiltValue;
		}

		// Half the widget width lets the code keep the widget centred on currentX whenever it
		// rebuilds the inset.
		halfWidgetWidth = (sliderWidget.pixelInset.xMax - sliderWidget.pixelInset.xMin) / 2f;
		currentX = sliderWidget.pixelInset.xMin + halfWidgetWidth;

		if (Application.loadedLevel == 0) {
			mmc = GameObject.Find("MainMenu").GetComponent(typeof(MainMenuControl)) as MainMenuControl;
		} else if ( Application.loadedLevel == 1 ){
			ac = GameObject.Find("_GameEngine").GetComponent(typeof(AudioController)) as AudioController;
		}
		// Step to pixel: with a bar from x 100 to 400, step 3 gives 3/6 × 300 + 100 = 250 for the
		// widget centre.
		currentX = ((currentValue-minValue)/(maxValue-minValue))*(sliderBar.pixelInset.xMax-sliderBar.pixelInset.xMin)+sliderBar.pixelInset.xMin;
		sliderWidget.pixelInset = new Rect(currentX-halfWidgetWidth, sliderWidget.pixelInset.yMin, (currentX+halfWidgetWidth)-(currentX-halfWidgetWidth), sliderWidget.pixelInset.yMax-sliderWidget.pixelInset.yMin);
		
	}
	
    // Called when the element is touched
    void OnTouchDown() {
        connectedToMouse = true;
        originalMouseX = Input.mousePosition.x;
		originalX = sliderWidget.pixelInset.xMin + halfWidgetWidth;       
		guiTexture.texture = aniSeal;
		PlaySound();
    }
	
	void OnMouseDown() {
        // This is the same grab as OnTouchDown. Unity calls this method for mouse clicks on the
        // element, while touches reach OnTouchDown from Update.
        connectedToMouse = true;
        originalMouseX = Input.mousePosition.x;
		originalX = sliderWidget.pixelInset.xMin + halfWidgetWidth;
		guiTexture.texture = aniSeal;
		PlaySound();
    }

    // Called when the user stops touching the element
	void OnTouchUp() {
        connectedToMouse = false;
		guiTexture.texture = defaultSeal;
		// OnTouchUp and OnMouseUp share the same mapping from step to setting. For BG and Tilt the
		// result stays in tempSaveVal, and GameInfo is not changed here.
		if (action == "BG") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 0f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 0.25f;
			}
			if (currentValue == 3) {
				tempSaveVal = 0.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 0.75f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 1f;
			}
		} else if (action == "FX") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 0f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 0.25f;
			}
			if (currentValue == 3) {
				tempSaveVal = 0.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 0.75f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 1f;
			}
			// The effects value is stored at once, so anything that reads GameInfo.fxVolume
			// afterwards sees it.
			GameInfo.fxVolume = tempSaveVal;
		} else if (action == "Tilt") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 1.5f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 2f;
			}
			if (currentValue == 3) {
				tempSaveVal = 2.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 3f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 3.5f;
			}
		}
    }
	
	void OnMouseUp() {
        connectedToMouse = false;
		guiTexture.texture = defaultSeal;
		if (action == "BG") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 0f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 0.25f;
			}
			if (currentValue == 3) {
				tempSaveVal = 0.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 0.75f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 1f;
			}
		} else if (action == "FX") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 0f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 0.25f;
			}
			if (currentValue == 3) {
				tempSaveVal = 0.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 0.75f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 1f;
			}
			GameInfo.fxVolume = tempSaveVal;
		} else if (action == "Tilt") {
			if(currentValue == 0 || currentValue == 1) {
				tempSaveVal = 1.5f;
			}
			if (currentValue == 2 ) {
				tempSaveVal = 2f;
			}
			if (currentValue == 3) {
				tempSaveVal = 2.5f;
			}
			if (currentValue == 4) {
				tempSaveVal = 3f;
			}
			if (currentValue == 5 || currentValue == 6) {
				tempSaveVal = 3.5f;
			}
		}
    }
	
    //function to make a touch sound
    void PlaySound() {
		// Scene 0 calls MenuClickAudio(2) on the main menu. Other scenes use the component found
		// on _GameEngine, which Start looks up only in scene 1.
		if (Application.loadedLevel == 0) {
			mmc.MenuClickAudio(2);
		}
		else {
			ac.AudioEffectPlayer("effect",11);
		}
    }

    // Update is called once per frame
    void Update() {
		//check if there is touches
		if (Input.touchCount > 0) {
	        // Only the first touch is considered, and a drag starts only when that touch begins
	        // inside the widget.
	        Touch t = Input.GetTouch(0);
	         
	        if( t.phase == TouchPhase.Began ){
	             // checks if your mouse is on the element
	            if(sliderWidget.GetScreenRect().Contains(t.position)){
	                // touch has began         
	                OnTouchDown();
	            }
	        }
	         
	        if( t.phase == TouchPhase.Moved ){
	            if(sliderWidget.GetScreenRect().Contains(t.position)){
	            
	            }
	        }
	         
	        if( t.phase == TouchPhase.Canceled ){
	            if(sliderWidget.GetScreenRect().Contains(t.position)){
	                // touch has been cancelled        
	                OnTouchUp();                       
	                connectedToMouse = false;
					guiTexture.texture = defaultSeal;
	            }
	        }
	         
	        // Lifting the finger anywhere releases the widget and recomputes tempSaveVal.
	        if( t.phase == TouchPhase.Ended ){
	            if(sliderWidget.GetScreenRect().Contains(t.position)){
				} 
				OnTouchUp();                    
				connectedToMouse = false;
				guiTexture.texture = defaultSeal;
	        }			
		} else if (!Input.GetMouseButton(0)) {
			// With no touch this releases every frame the mouse button is up, so a mouse drag holds.
			OnTouchUp();                    
			connectedToMouse = false;
			guiTexture.texture = defaultSeal;
		}
		
		//check if the slider should be moving
        if (connectedToMouse) {
            // Drag example: grabbed at centre 250 with the pointer at 300, a pointer now at 350
            // puts currentX at 300. On the 100–400 bar that gives currentValue = (300 − 100)/300 ×
            // 6 = 4.
            currentX = originalX - (originalMouseX - Input.mousePosition.x);
            currentValue = (currentX - sliderBar.pixelInset.xMin)/(sliderBar.pixelInset.xMax-sliderBar.pixelInset.xMin)*(maxValue-minValue)+minValue;
        }
		//lets check that the value of the slider is not out of bounds
        if (currentValue < minValue)
            currentValue = minValue;
        else if (currentValue > maxValue)
            currentValue = maxValue;
		// Rounding snaps the value to whole steps, so the tempSaveVal mapping only ever sees 0 to
		// 6.
		currentValue = Mathf.RoundToInt(currentValue);
		//and also that the x position of the slider is not out of bounds
        if (currentValue != minValue && currentValue != maxValue) {
			currentX = ((currentValue-minValue)/(maxValue-minValue))*(sliderBar.pixelInset.xMax-sliderBar.pixelInset.xMin)+sliderBar.pixelInset.xMin;
			sliderWidget.pixelInset = new Rect(currentX-halfWidgetWidth, sliderWidget.pixelInset.yMin, (currentX+halfWidgetWidth)-(currentX-halfWidgetWidth), sliderWidget.pixelInset.yMax-sliderWidget.pixelInset.yMin);
		}
    }
	
	public void ResetSliderValue() {
		// Sends the widget to the middle step. On the next frame with no touch and no mouse
		// button, Update's release path turns this into 0.5 volume or 2.5 tilt, and for FX also
		// into GameInfo.fxVolume.
		currentValue = 3f;
	}

	public void ReturnSliderValue() {
		// Reloads the step and tempSaveVal from GameInfo with the same exact matching as Start, so
		// BG and Tilt return to their GameInfo values.
		if (action == "BG") {
			if (GameInfo.bgVolume == 0.0f) {
				currentValue = 1f;
			} else if (GameInfo.bgVolume == 0.25f) {
				currentValue = 2f;
			} else if (GameInfo.bgVolume == 0.5f) {
				currentValue = 3f;
			} else if (GameInfo.bgVolume == 0.75f) {
				currentValue = 4f;
			} else if (GameInfo.bgVolume == 1f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.bgVolume;
		} else if (action == "FX") {
			if (GameInfo.fxVolume == 0.0f) {
				currentValue = 1f;
			} else if (GameInfo.fxVolume == 0.25f) {
				currentValue = 2f;
			} else if (GameInfo.fxVolume == 0.5f) {
				currentValue = 3f;
			} else if (GameInfo.fxVolume == 0.75f) {
				currentValue = 4f;
			} else if (GameInfo.fxVolume == 1f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.fxVolume;
		} else if (action == "Tilt") {
			if (GameInfo.tiltValue == 1.5f) {
				currentValue = 1f;
			} else if (GameInfo.tiltValue == 2f) {
				currentValue = 2f;
			} else if (GameInfo.tiltValue == 2.5f) {
				currentValue = 3f;
			} else if (GameInfo.tiltValue == 3f) {
				currentValue = 4f;
			} else if (GameInfo.tiltValue == 3.5f) {
				currentValue = 5f;
			}
			tempSaveVal = GameInfo.tiltValue;
		}
	}
}
