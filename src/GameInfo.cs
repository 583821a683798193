/*
 * Holds game-wide state in static fields that GameEngine reads and writes: the current state and
 * mode, scores, best points, volumes, tilt and flags. Awake keeps the host GameObject alive across
 * scene loads.
 */
using UnityEngine;
using System.Collections;

public class GameInfo : MonoBehaviour {
	
	/// <summary>
	/// Lists of fish patterns, held in untyped ArrayLists.
	/// </summary>
	[System.Serializable]
	public class Patterns{
		public System.Collections.ArrayList pufferFish = new System.Collections.ArrayList();
		public System.Collections.ArrayList goldFish = new System.Collections.ArrayList();
	}
	
	/// <summary>
	/// Serializable group mirroring the static player name, best points, volumes and tilt fields,
	/// presumably for saving.
	/// </summary>
	[System.Serializable]
	public class GameData{
		public string playerName;
		public int bestQuickPoint;
		public int bestArcadePoint;
		
		public float fxVolume;
		public float bgVolume;
		public float tiltValue;
	}

	/// <summary>
	/// GameEngine sets ready at setup, play at start and finish at the end of a round.
	/// </summary>
	public enum GameStates {
			none, ready, readyPause, start, play, playPause, pause, finish 
	}

	public enum GameModes {
			quickPlay, arcade
	}
	
	/// <summary>
	/// GameEngine.Start relies on this value to pick the mode when neither inspector flag is set.
	/// </summary>
	public static 	GameStates		gameState;
	public static 	GameModes		gameMode;

	public static bool	AudioOff = false;
	public 	static bool isPause;	   // Check if game is paused
	public 	static bool isPopUp;	
	public 	static bool isStartNew;
	
	public static int 	bestQuickPoint	 = 0;
	public static int 	bestArcadePoint	 = 0;
	

	public static int   pufferScore   = 0;
	public static int 	goldScore   = 0;
	public static int	blueScore   = 0;
	public static int	greenScore  = 0;
	public 	static int 	totalScore  = 0;
	
	public static int 	gameDifficulty  = 0;
	public static int	pelicanStatus   = 0; // hide : 0, 1 : show pelican, 2 : blending
	public static int	fakeFishPosition= 0;
	
	
	public static Patterns[] fishPatterns;
	public static bool	isNameShow = true;
	
	/// <summary>
	/// Volumes default to 0.5 and tilt to 2.5 until loaded data replaces them.
	/// </summary>
	public static float fxVolume = 0.5f;
	public static float bgVolume = 0.5f;
	public static float tiltValue = 2.5f;
	
	public static string playerName = "Name";
		
	/// <summary>
	/// GamePlayReady sets theEnd to false, and it is set to true once teardown begins.
	/// </summary>
	public static bool	theEnd;
	public static bool	gameCenter = false;
	public static bool	gameCenterAuthenticate = false;
	public static bool	gameCenterUserOK = false;
	public static bool	oldGeneration = false;
	
	public static bool	isPopupTiming;
	
	public static bool	showSure = false;
	public static bool	showReset = false;
	
	public static GameData _data;
	
	void Awake()
	{
		// Passing the component keeps its whole GameObject through scene changes.
		DontDestroyOnLoad(this);
	}
	
}
