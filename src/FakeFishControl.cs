/*
 * Moves a decoy fish back and forth across the screen. Start alternates the shared
 * GameInfo.fakeFishPosition between 0 and 1, so successive decoys begin at opposite edges, x -5.1
 * or 5.1, aimed 12 units across. Update eases toward that target, and once x passes 3 or -3 it
 * turns the fish and aims 12 units back.
 */
using UnityEngine;

public class FakeFishControl : MonoBehaviour {
	Vector3 fakeFishSlider;
	public string fishKinds;
	/// <summary>
	/// Both flags start true, so a decoy starting at x -5.1 already takes the left-edge branch on
	/// its first frame, which sets its facing and re-aims it at the same target.
	/// </summary>
	bool turnLeft = true, turnRight = true;
	
	void Start() {
		if(fishKinds == "gold") {
			animation.Play("padak");
		}
		else if(fishKinds == "puffer") {
			animation.Play("shake");
		}
		// 처음 물고기가 만들어질때 무조건 오른쪽에서 만들어 지도록
		if(GameInfo.fakeFishPosition == 0) {
			transform.position = new Vector3(-5.1f, 3.8f, 1.5f);
			fakeFishSlider = transform.position + new Vector3(12, 0, 0);
			GameInfo.fakeFishPosition = 1;
		}
		else {
			transform.position = new Vector3(5.1f, 3.8f, 1.5f);
			fakeFishSlider = transform.position + new Vector3(-12, 0, 0);
			GameInfo.fakeFishPosition = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(fishKinds == "gold") {
			// Each frame Lerp covers deltaTime*0.5 of the remaining gap, about 0.8% at 60 fps.
			// Starting at -5.1 the target is 6.9, which lies past the 3 turn line, so the turn
			// always comes first.
			transform.position = Vector3.Lerp(transform.position, fakeFishSlider, Time.deltaTime * 0.5f);
			if(transform.position.x < -3f) {
				if(turnLeft == true) {
					turnLeft = false;
					turnRight = true;
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, 355);
					fakeFishSlider = transform.position + new Vector3(12, 0, 0);
				}
			}
			else if(transform.position.x > 3f && turnRight == true) {
				turnRight = false;
				turnLeft = true;
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180, 350);
				fakeFishSlider = transform.position + new Vector3(-12, 0, 0);
			}
		}
		else {
			transform.position = Vector3.Lerp(transform.position, fakeFishSlider, Time.deltaTime * 0.5f);
			if(transform.position.x < -3f) {
				if(turnLeft == true) {
					turnLeft = false;
					turnRight = true;
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 90, 355);
					fakeFishSlider = transform.position + new Vector3(12, 0, 0);
				}
			}
			else if(transform.position.x > 3f && turnRight == true) {
				turnRight = false;
				turnLeft = true;
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 270, 350);
				fakeFishSlider = transform.position + new Vector3(-12, 0, 0);
			}
		}
	}
}
