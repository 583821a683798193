/*
 * Fills a score summary screen once at start: five GUIText labels get one shared blue tint, each
 * fish counter shows its count and the points it earned, and the stored total appears last, before
 * saved game data is read.
 */
using UnityEngine;

public class GameScore : MonoBehaviour {
	public GameObject bestRecord;

	public GameObject puffer_score;
	public GameObject gold_score;
	public GameObject blue_score;
	public GameObject green_score;
	public GameObject now_score;
	
	// Use this for initialization
	void Start () {
		puffer_score.guiText.material.color = new Color(0.427f,0.561f,1.000f);
		gold_score.guiText.material.color = new Color(0.427f,0.561f,1.000f);
		blue_score.guiText.material.color = new Color(0.427f,0.561f,1.000f);
		green_score.guiText.material.color = new Color(0.427f,0.561f,1.000f);
		now_score.guiText.material.color = new Color(0.427f,0.561f,1.000f);
		
		// Each label reads count, then points, with weights 10, 5, 2 and 1 for puffer, gold, blue
		// and green, so a gold count of 3 shows "3 = 15".
		puffer_score.guiText.text = GameInfo.pufferScore.ToString () + " = " + (GameInfo.pufferScore * 10).ToString ();
		gold_score.guiText.text = GameInfo.goldScore.ToString () + " = " + (GameInfo.goldScore * 5).ToString ();
		blue_score.guiText.text = GameInfo.blueScore.ToString () + " = " + (GameInfo.blueScore * 2).ToString ();
		green_score.guiText.text = GameInfo.greenScore.ToString () + " = " + (GameInfo.greenScore * 1).ToString ();
		// The total is shown as stored in GameInfo, not summed from the four rows above.
		now_score.guiText.text = GameInfo.totalScore.ToString();
		
		PlayerPrefsX.GetGameData();
	}
}
