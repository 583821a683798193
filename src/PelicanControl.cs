/*
 * Drifts the object steadily along x while the game is in arcade mode and not paused. _direction
 * picks the side, and nothing moves in any other mode.
 */
using UnityEngine;
using System.Collections;

public class PelicanControl : MonoBehaviour {

	public string _direction;
	
	Vector3 pelicanSlider;
	// Use this for initialization
	void Start () {
		if (_direction == "right") {
			pelicanSlider = transform.position+new Vector3(-2f,0,0);
		} else {
			pelicanSlider = transform.position+new Vector3(2f,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameInfo.gameMode == GameInfo.GameModes.arcade ) {	
			if (GameInfo.gameState != GameInfo.GameStates.playPause)
			{
				// The target is set 2 units ahead again after every step, so the object never
				// arrives. Each second it covers about 0.2 × 2 = 0.4 units; _direction "right"
				// places the target at -2 on x.
				transform.position=Vector3.Lerp(transform.position,pelicanSlider, Time.deltaTime*0.2f);
				if (_direction== "right"){
					pelicanSlider = transform.position+new Vector3(-2f,0,0);
				} else {
					pelicanSlider = transform.position+new Vector3(2f,0,0);
				}
			}
		} else {
			if (GameInfo.gameState != GameInfo.GameStates.playPause)
			{

			}
		}
	}

	IEnumerator ReRotation () {
		for ( int i = 90; i < 120; i ++ ) {
			transform.localEulerAngles= new Vector3(350,i,0);
			yield return true ;
		}
	}
}
