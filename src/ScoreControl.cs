/*
 * Tints this object's renderer cyan and places it horizontally by game mode, at x -0.55 for quick
 * play and 0.3 otherwise, keeping y and z.
 */
using UnityEngine;

public class ScoreControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(0.047f,0.835f,1.000f,1.000f);
		// Start leaves quick play at its scene position; only CheckPosition moves it to -0.55.
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			
		}else{
			transform.localPosition = new Vector3(0.3f,transform.localPosition.y,transform.localPosition.z);
		}
	}
	
	public void CheckPosition(){
		renderer.material.color = new Color(0.047f,0.835f,1.000f,1.000f);
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			transform.localPosition = new Vector3(-0.55f,transform.localPosition.y,transform.localPosition.z);
		}else{
			transform.localPosition = new Vector3(0.3f,transform.localPosition.y,transform.localPosition.z);
		}
	}
}
