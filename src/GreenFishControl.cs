using UnityEngine;

/// <summary>
/// Hands one pooled green fish back to the pool when it lands on either floor.
/// </summary>
public class GreenFishControl : MonoBehaviour {
	FishObjectPool fop;
	
	void OnEnable() {
		if(GameInfo.gameState != GameInfo.GameStates.finish) {
			GameObject go = GameObject.Find("_GameEngine");
			fop = go.GetComponent(typeof(FishObjectPool)) as FishObjectPool;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(collision.gameObject.name == "LeftFloor") {
				fop.UnspawnGreenFish(this.gameObject);
			}
			if(collision.gameObject.name == "RightFloor") {
				fop.UnspawnGreenFish(this.gameObject);
			}
		}
	}
}
