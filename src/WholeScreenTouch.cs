/*
 * A mouse-up anywhere, when act is "goScore", spawns the waiting prefab and loads scene 2.
 */
using UnityEngine;

public class WholeScreenTouch : MonoBehaviour {
	public GameObject waiting;
	public string act;
	
	void Update() { 
		if(Input.GetMouseButtonUp(0)){
			TouchedButton(act);
		}
	}  
	
	void TouchedButton(string str){
		if(act == "goScore"){ 
			Instantiate(waiting);
			Application.LoadLevel( 2 );
		}
	}
}
