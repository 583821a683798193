/*
 * Drives the main menu: Start either jumps straight into a game mode or spawns the main panel, and
 * MenuControl maps button indices to spawning a panel prefab or starting a mode, usually with a
 * click sound.
 */
using UnityEngine;

public class MainMenuControl : MonoBehaviour {
	public GameObject cam;
	
	public GameObject main;
	public GameObject choosePlay;
	public GameObject option;
	public GameObject record;
	public GameObject help;
	public GameObject loading;
	
	void  Start (){
		Resources.UnloadUnusedAssets();
		// When isStartNew is set, the menu is skipped and the current game mode starts at once;
		// cases 6 and 7 clear the flag, so this happens only once.
		if(GameInfo.isStartNew == true){
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
				MenuControl(6);
			}else{
				MenuControl(7);
			}
		}else{
			Instantiate(main);
		}
		PlayerPrefsX.GetGameData();
		// Clears a global audio pause left set on entry, so the click sound can be heard.
		if(AudioListener.pause == true){
			AudioListener.pause = false;
		}
	}
	
	void DestroyGameCenterObj(){
		if(GameObject.Find("GameCenterControl") != null){
			Destroy(GameObject.Find("GameCenterControl"));
		}
		if(GameObject.Find("GameCenterEventListener") != null){
			Destroy(GameObject.Find("GameCenterEventListener"));
		}
		if(GameObject.Find("GameCenterManager") != null){
			Destroy(GameObject.Find("GameCenterManager"));
		}
	}
	
	/// <summary>
	/// Indices 0 to 4 play the click and spawn a panel; 5 only clicks; 6 and 7 start quick and
	/// arcade play; any other value does nothing.
	/// </summary>
	public void MenuControl(int index){
		switch(index){
		case 0:
			MenuClickAudio(0);
			Instantiate(main);
		break;
		
		case 1:
			MenuClickAudio(1);
			Instantiate(choosePlay);
		break;
		
		case 2:
			MenuClickAudio(1);
			Instantiate(option);
		break;
		
		case 3:
			MenuClickAudio(1);
			Instantiate(record);
		break;
		
		case 4:
			MenuClickAudio(1);
			Instantiate(help);
		break;
		
		case 5:
			MenuClickAudio(1);
		break;
		
		case 6:
			// On an automatic start from Start, the flag is cleared and no click plays.
			if(GameInfo.isStartNew == true){
				GameInfo.isStartNew = false;
				LoadScane("quick");
			}else{
				MenuClickAudio(1);
				LoadScane("quick");
			}
		break;
		
		case 7:
			if(GameInfo.isStartNew == true){
				GameInfo.isStartNew = false;
				LoadScane("arcade");
			}else{
				MenuClickAudio(1);
				LoadScane("arcade");
			}
		break;
		}
	}
	
	public void MenuClickAudio(int index){
		// Volume is read from the effects setting on every press, so a changed option applies to
		// the next click; the index argument does not change the sound.
		cam.audio.volume = GameInfo.fxVolume;
		cam.audio.Play();
	}
	
	/// <summary>
	/// Any string other than "quick" selects arcade; the mode is set before the loading prefab is
	/// spawned.
	/// </summary>
	void LoadScane(string str){
			if(str == "quick")
				GameInfo.gameMode = GameInfo.GameModes.quickPlay;
			else
				GameInfo.gameMode = GameInfo.GameModes.arcade;
			Instantiate(loading);
	}
}
