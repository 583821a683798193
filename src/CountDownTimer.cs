using UnityEngine;

/// <summary>
/// The quick-play clock: counts down from 60 seconds in its text and ends the round at zero.
/// </summary>
public class CountDownTimer : MonoBehaviour {

	public float timeLeft;
	private bool counting;
	private GameEngine ge;
	
	public void InvokeTimer()
	{
		ge = GameObject.Find("_GameEngine").GetComponent(typeof(GameEngine)) as GameEngine;
		timeLeft = 60f;
		counting = true;
		ShowTime();
	}
	
	void Update () {
		// The clock stands still while the round is paused.
		if(counting && GameInfo.gameState == GameInfo.GameStates.play){
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0){
				timeLeft = 0;
				counting = false;
				ge.GamePlayFinish();
			}
			ShowTime();
		}
	}
	
	void ShowTime()
	{
		GetComponent<TextMesh>().text = Mathf.CeilToInt(timeLeft).ToString();
	}
}
