/*
 * Turns screen taps and the Escape key into menu actions. On a mouse-up, the pointer position is
 * divided by the screen size saved in Start, and each TouchData rectangle that strictly contains
 * that point sends its act string to TouchedButton. TouchedButton plays a sound and sends a
 * numbered command to MenuController, in some cases after a one-second coroutine delay. The
 * isTouched flag and GameInfo.isPopUp block further actions while one is pending.
 */
using UnityEngine; 
using System.Collections;

public class TouchHandler : MonoBehaviour {
	[System.Serializable] 
	public class TouchData {  
		public string act; 
		public float _x1;
		public float _y1;
		public float _x2;
		public float _y2;
	};
	public TouchData[] touchData;
	
	private float _width;
	private float _height;
	
	private int touchLength;
	
	private GameObject _game;
	private MenuController mc;
	private AudioController ac;
	
	private bool isTouched = false;
	
	void Start(){
		_game = GameObject.Find("_GameEngine");
		mc = _game.GetComponent(typeof(MenuController)) as MenuController;
		ac = _game.GetComponent(typeof(AudioController)) as AudioController;
		
		touchLength = touchData.Length;
		GameInfo.isNameShow = true;
			
		
		_width = Screen.width;	
		_height = Screen.height;
	} 
	
	void OnEnable(){
		GameInfo.isNameShow = true;
	}
	
	void Update(){ 
		if(Input.GetKeyUp(KeyCode.Escape)){
			// Escape is handled only on these two clones; on the pause menu it resumes the game.
			if(gameObject.name == "PauseMenu(Clone)"){
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				PauseResumeHandler();
			}else if(gameObject.name == "PauseSound(Clone)"){
				TouchedButton("pauseOnOff");
			}
		}
			
		
		if(Input.GetMouseButtonUp(0)){
			// For example, a tap at (480, 270) on a 960x540 screen gives (0.5, 0.5).
			float __x = Input.mousePosition.x / _width;
			float __y = Input.mousePosition.y / _height;
			
			// Every matching rectangle fires. MenuDelay sets isTouched before its first yield, so
			// later matches in the same loop are ignored.
			for(int i=0; i<touchLength; i++){
				if(__x > touchData[i]._x1 && __x < touchData[i]._x2 && __y > touchData[i]._y1 && __y < touchData[i]._y2 ){
					TouchedButton(touchData[i].act);
				}
			}
		}
		
	}
	
	void TouchedButton(string act){
		// Null, a pending action or an open popup skips the call; an unknown act matches no case.
		if(act != null && !isTouched && !GameInfo.isPopUp){
		switch(act){
			case "finishToMain" :   
				if(GameInfo.isNameShow){
					ac.AudioEffectPlayer("menu", 0);
					(GameObject.Find("ScoreList(Clone)").GetComponent(typeof(ScoreListControl)) as ScoreListControl).MenuClickEffect(1);
					StartCoroutine( MenuDelay(0) );
				}
			break;
				
			case "finishGameAgain" :   
				if(GameInfo.isNameShow){
					ac.AudioEffectPlayer("menu", 0);
					(GameObject.Find("ScoreList(Clone)").GetComponent(typeof(ScoreListControl)) as ScoreListControl).MenuClickEffect(2);
					// Quick play replays through command 2, and other modes through command 3.
					if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
						StartCoroutine( MenuDelay(2) );
					}else{
						StartCoroutine( MenuDelay(3) );
					}
				}
			break;
			
			case "audioOnOff" :   
				ac.AudioEffectPlayer("menu", 0); 
				mc.SigleMenuController(4);
			break; 
				
			case "pauseOnOff" :   
				if(!GameInfo.isPause){
					ac.AudioEffectPlayer("menu", 0); 
				}
				mc.SigleMenuController(5);
			break; 
			
			case "resume" :
				ac.AudioEffectPlayer("pause", 0);
				isTouched = true;
				PauseResumeHandler();
			break;
			
			case "startNew" :
				ac.AudioEffectPlayer("pause", 0);
				// Stays set, blocking all taps here, until other code clears it.
				GameInfo.isPopUp = true;
				mc.SigleMenuController(6);
			break;
			
			case "main" :
				ac.AudioEffectPlayer("pause", 0);
				GameInfo.isPopUp = true;
				mc.SigleMenuController(7);
			break;
			
			case "settings" :
				ac.AudioEffectPlayer("pause", 0);
				GameInfo.isPopUp = true;
				mc.SigleMenuController(8);
			break;
		}
		}
	}
	
	
	IEnumerator MenuMoveTiming(int index, float _time, bool isDestroy){
		isTouched = true; 
		yield return new WaitForSeconds(_time);
		mc.SigleMenuController(index);
		if(isDestroy){ 
			Destroy(gameObject); 
		}
	}
	  
	/// <summary>
	/// Taps are ignored during the one-second wait; the flag is cleared just before this object is
	/// destroyed.
	/// </summary>
	IEnumerator MenuDelay(int index){
		isTouched = true;
		yield return new WaitForSeconds(1f);
		mc.SigleMenuController(index);
		isTouched = false;
		Destroy(gameObject);
	}
	
	void PauseResumeHandler(){
		(GameObject.Find("PauseSound(Clone)").GetComponent(typeof(PauseSoundControl)) as PauseSoundControl).ResetPause("resume");
		Destroy(gameObject);
	} 
}
