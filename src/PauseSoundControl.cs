/*
 * Toggles the game between paused and running. Each PauseControl call flips isPauseOn, moves
 * GameInfo.gameState between ready/play and their pause states, and freezes or restores
 * Time.timeScale and AudioListener.pause. Start registers this object with the MenuController on
 * _GameEngine, so Start has to run before any toggle. ResetPause forces the resume path from
 * outside.
 */
using UnityEngine;

public class PauseSoundControl : MonoBehaviour {
	private MenuController mc;
	/// <summary>
	/// True means the next PauseControl call pauses; false means it resumes.
	/// </summary>
	private bool isPauseOn = true;
	
	// Use this for initialization
	void Start () {
		mc = GameObject.Find("_GameEngine").GetComponent(typeof(MenuController)) as MenuController;
		mc.pauseSound = gameObject;
	}
	
	public void PauseControl(string str)
	{
		// While GameInfo.isPause is set every call returns here, so a paused game can only resume
		// through ResetPause, which clears the flag first.
		if(GameInfo.isPause)
		{
			return;
		}
		if(isPauseOn)
		{
			isPauseOn = false;
			// Only the ready and play states set isPause. From any other state the game still
			// freezes, but isPause stays false, so the next call resumes.
			if(GameInfo.gameState==GameInfo.GameStates.ready)
			{
				GameInfo.gameState = GameInfo.GameStates.readyPause;
				GameInfo.isPause = true;
			}
			else if(GameInfo.gameState==GameInfo.GameStates.play)
			{
				GameInfo.gameState = GameInfo.GameStates.playPause;
				GameInfo.isPause = true;
			}
			// Spawns the third entry of the controller's menu array.
			Instantiate(mc.menu[2]);

			AudioListener.pause = true;
			Time.timeScale = 0;
		}
		else
		{
			isPauseOn = true;
			if(GameInfo.gameState==GameInfo.GameStates.readyPause)
			{
				GameInfo.gameState = GameInfo.GameStates.ready;
				GameInfo.isPause = false;
			}
			else if(GameInfo.gameState==GameInfo.GameStates.playPause)
			{
				GameInfo.gameState = GameInfo.GameStates.play;
				GameInfo.isPause = false;
			}
			// For "main" and "new" the audio stays paused, because a scene reload follows.
			if(str!="main" && str!="new")
			{
				AudioListener.pause = false;
			}
			
			(mc.GetComponent(typeof(AudioController)) as AudioController).ResetAudioVolumn();
			Time.timeScale = 1;
		}
	}
	
	public void ResetPause(string str)
	{
		// Setting isPauseOn to false and clearing isPause makes the PauseControl call below take
		// the resume branch whatever the current state.
		isPauseOn = false;
		GameInfo.isPause = false;
		PauseControl(str);
	}
}
