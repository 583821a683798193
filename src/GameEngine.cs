/*
 * Runs one round of play from setup to teardown, sharing its state through the static fields of
 * GameInfo. Start picks a mode and calls GamePlayReady, which spawns the seal, iceberg,
 * environment and point prefabs and hands the scene's score and timer objects to the seal's
 * SealControl. GamePlayStart is called later to move the state to play, enable FishControl and
 * show the mode's HUD. GamePlayFinish tears the round down after a three second delay, while
 * PopUpFinish does it at once. Each phase switches the background music by track index.
 */
using UnityEngine;
using System.Collections;

/**
 * Game Engine object control whole flow, and objects create /destroy
 * keep track game state
 **/	
public class GameEngine : MonoBehaviour {

	/// <summary>
	/// Inspector overrides for the mode: quick is checked first, so it wins when both are set, and
	/// when neither is set the value already in GameInfo.gameMode decides.
	/// </summary>
	public  bool		quick, arcade;
	public GameObject 	_camera;
	public GameObject 	seal;
	private GameObject 	instantiatedSeal;
	public GameObject 	iceBerg;
	private GameObject 	instantiatedIceberg;
	public GameObject	gameEnvironment;
	private GameObject 	instantiatedEnvironment;
	public GameObject 	startCount;
	public GameObject 	pauseSound;
	private GameObject 	instantiatedPauseSound;
	public GameObject 	points;
	private GameObject 	instantiatedPoints;
	public GameObject 	score;
	private GameObject 	instantiatedScore;
	public GameObject 	timer;
	private GameObject 	instantiatedTimer;
	public GameObject 	startText;
	[HideInInspector]public GameObject instantiatedStartText;
	public GameObject 	fishClock;
	public GameObject 	fishPanel;
	public GameObject 	finishMessage;
	private GameObject 	instantiatedFinishMsg;
	public GameObject 	rankList;
	private GameObject 	instantiatedRankList;
	
	private AudioController	ac;
	private SealControl sc;

	private AndroidJavaClass 	TapJoy;
	
	void Start () {
		
		// Must be fetched before GamePlayReady runs, because GamePlayReady ends by calling ac.
		ac = (AudioController)GetComponent(typeof(AudioController));
		
		if(quick){
			GamePlayReady("quickPlay");
		}
		else if(arcade){
			GamePlayReady("arcade");
		}
		else{
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
				GamePlayReady("quickPlay");
			}
			else{
				GamePlayReady("arcade");
			}
		}

		// Score and timer stay hidden after setup until GamePlayStart turns them back on.
		score.active = false;
		timer.active = false;
		
		PlayerPrefsX.GetGameData();

		
	}
	
	/// <summary>
	/// Any str other than "quickPlay" selects arcade, so "arcade", a typo or an empty string all
	/// give arcade mode; the state is reset to ready with theEnd false and difficulty 0.
	/// </summary>
	public void GamePlayReady(string str)
	{
		GameInfo.gameState = GameInfo.GameStates.ready;
		GameInfo.theEnd = false;
		GameInfo.gameDifficulty = 0;
		
		if(str == "quickPlay"){
			GameInfo.gameMode = GameInfo.GameModes.quickPlay;
		}
		else{
			GameInfo.gameMode = GameInfo.GameModes.arcade;
		}
		
		// game play ready

		fishClock.active = false;
		fishPanel.active = false;
		
		GameInfo.gameDifficulty = 0;
		
		// The start counter instance is not kept in a field, so this class never destroys it.
		Instantiate(startCount);
		instantiatedPauseSound = Instantiate(pauseSound) as GameObject;
		instantiatedPoints 	   = Instantiate(points) as GameObject;
		// The point objects are spawned hidden and handed to the seal below as its point1, point2
		// and point5.
		instantiatedPoints.SetActiveRecursively(false);
		score.active = false;

		instantiatedSeal	   = Instantiate(seal) as GameObject;
		instantiatedIceberg	   = Instantiate(iceBerg) as GameObject;
		// The SealControl wiring that follows maps child 0 to point1, child 1 to point2 and child
		// 2 to point5, so the points prefab must keep at least three children in that order.
		instantiatedEnvironment= Instantiate(gameEnvironment) as GameObject;
		
		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).iceBerg = instantiatedIceberg;
		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).score   = score;
		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).timer   = timer;

		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).point1  = instantiatedPoints.transform.GetChild(0).gameObject;
		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).point2  = instantiatedPoints.transform.GetChild(1).gameObject;
		((SealControl)instantiatedSeal.GetComponent(typeof(SealControl))).point5  = instantiatedPoints.transform.GetChild(2).gameObject;
		sc = (SealControl)instantiatedSeal.GetComponent(typeof(SealControl));

		// Track 2 is the ready music; track 0 plays during play, 1 at finish and 3 after teardown.
		ac.AudioBGMPlayer(2);
	}
	
	/// <summary>
	/// Only gubun 1 does anything: it enables the fish pool, unless the round has already finished.
	/// </summary>
	public void BetweenPlay(int gubun)
	{
		if(GameInfo.gameState != GameInfo.GameStates.finish){
			if(gubun == 1){
				((FishObjectPool)GetComponent(typeof(FishObjectPool))).enabled = true;
			}
		}
	}
	
	public void GamePlayStart()
	{
		

		// game start
		TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
		// Calls a static Java method to switch the ad view off for the duration of play; this only
		// works on Android.
		TapJoy.CallStatic("SetAdViewEnable", new object[] {false});
		GameInfo.gameState = GameInfo.GameStates.play;
		
		((FishControl)GetComponent(typeof(FishControl))).enabled = true;
		
		// Quick play shows the countdown timer and fish clock and moves the fish panel to x -0.75;
		// arcade leaves the clock hidden and puts the panel at x 0.12.
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			
			timer.active = true;
			timer.GetComponent<CountDownTimer>().InvokeTimer();
		
			fishPanel.active = true;
			fishClock.active = true;
			fishPanel.transform.localPosition = new Vector3(-0.75f, 1.64f, 4.36f);
			
		}
		else{
			fishPanel.active = true;
			fishPanel.transform.localPosition = new Vector3(0.12f, 1.64f, 4.36f);
		}
		
		score.active = true;

		// The score is activated first so that its component runs CheckPosition on a live object.
		score.GetComponent<ScoreControl>().CheckPosition();
		
		ac.AudioBGMPlayer(0);
		
	}
	
	/// <summary>
	/// Shows the finish message now and leaves the teardown to FinishDelayTime, so objects stay on
	/// screen for three seconds.
	/// </summary>
	public void GamePlayFinish()
	{
		
		// game Finish
		GameInfo.gameState = GameInfo.GameStates.finish;
		instantiatedFinishMsg = Instantiate(finishMessage) as GameObject;
		
		StartCoroutine(FinishDelayTime());

		ac.AudioBGMPlayer(1);
		
	}
	
	IEnumerator FinishDelayTime(){
		yield return new WaitForSeconds(3f);
		// theEnd becomes true only after the delay, just before teardown.
		GameInfo.theEnd = true;

		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			timer.active = false;
		}
		
		// The scene's score and timer objects are only deactivated, so a later GamePlayReady can
		// reuse them; every spawned instance is destroyed.
		Destroy(instantiatedFinishMsg);
		Destroy(instantiatedPauseSound);
		score.active = false;
		Destroy(instantiatedSeal);
		Destroy(instantiatedIceberg);
		Destroy(instantiatedPoints);
		Destroy(instantiatedEnvironment);
		
		((FishObjectPool)GetComponent(typeof(FishObjectPool))).ClearFishes();

		
		// FindGameObjectsWithTag returns only active objects, so inactive tagged objects survive
		// this sweep.
		GameObject[] backs = GameObject.FindGameObjectsWithTag("Back");
		foreach(GameObject back in backs){	DestroyGameObject(back);	}
		
		GameObject[] puffers = GameObject.FindGameObjectsWithTag("PufferFish");
		foreach(GameObject fish in puffers){	DestroyGameObject(fish);	}

		GameObject[] golds = GameObject.FindGameObjectsWithTag("GoldFish");
		foreach(GameObject fish in golds){	DestroyGameObject(fish);	}
		
		GameObject[] blues = GameObject.FindGameObjectsWithTag("BlueFish");
		foreach(GameObject fish in blues){	DestroyGameObject(fish);	}
		
		GameObject[] greens = GameObject.FindGameObjectsWithTag("GreenFish");
		foreach(GameObject fish in greens){	DestroyGameObject(fish);	}
		
		// End of Destroy Game Objects	
		
		((MenuController)GetComponent(typeof(MenuController))).SigleMenuController(1);

		// The after-teardown track is started once the menu controller has been switched.
		ac.AudioBGMPlayer(3);
	}
	
	/// <summary>
	/// Does the same teardown as FinishDelayTime but at once, with no finish message, no
	/// ClearFishes call and no finish delay; tracks 1 and 3 are started back to back.
	/// </summary>
	public void PopUpFinish()
	{
		GameInfo.gameState = GameInfo.GameStates.finish;
		GameInfo.theEnd = true;
		
		ac.AudioBGMPlayer(1);
		ac.AudioBGMPlayer(3);

		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			timer.active = false;
		}
		
		Destroy(instantiatedPauseSound);
		score.active = false;
		Destroy(instantiatedSeal);
		
		Destroy(instantiatedPoints);
		Destroy(instantiatedIceberg);
		Destroy(instantiatedEnvironment);
		
		
		GameObject[] backs = GameObject.FindGameObjectsWithTag("Back");
		foreach(GameObject back in backs){	DestroyGameObject(back);	}
		
		GameObject[] puffers = GameObject.FindGameObjectsWithTag("PufferFish");
		foreach(GameObject fish in puffers){	DestroyGameObject(fish);	}

		GameObject[] golds = GameObject.FindGameObjectsWithTag("GoldFish");
		foreach(GameObject fish in golds){	DestroyGameObject(fish);	}
		
		GameObject[] blues = GameObject.FindGameObjectsWithTag("BlueFish");
		foreach(GameObject fish in blues){	DestroyGameObject(fish);	}
		
		GameObject[] greens = GameObject.FindGameObjectsWithTag("GreenFish");
		foreach(GameObject fish in greens){	DestroyGameObject(fish);	}

		
		((MenuController)GetComponent(typeof(MenuController))).SigleMenuController(1);
		
		
	}
	
	/// <summary>
	/// Skips entries that Unity already reports as null, such as objects destroyed earlier in the
	/// same sweep.
	/// </summary>
	void DestroyGameObject(GameObject obj){
		
		if(obj != null){
			Destroy(obj);
		}
	}
	
	/// <summary>
	/// Writes active only when the object is currently active.
	/// </summary>
	void InactiveGameObject(GameObject obj){
		if(obj.active)
		obj.active = false;
	}
	
}
