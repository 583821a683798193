/*
 * Drives one pooled blue fish. Each time it is enabled outside the finish state, it finds the pool
 * and audio components on the object named "_GameEngine", replays "padak" at 1.5 speed and clears
 * its rotation. During play, touching either floor returns it to the pool, an iceberg bounces and
 * flips it, other fish stop colliding with it, and entering the water spawns foam.
 */
using UnityEngine;

public class BlueFishControl : MonoBehaviour {
	FishObjectPool fop;
	public GameObject fishFoam;
	AudioController ac;
	/// <summary>
	/// Set back to true in OnEnable so a reused fish picks a fresh random tilt on its first iceberg
	/// hit.
	/// </summary>
	bool firstContact = true;
	
	//물고기가 만들어지면 바로 실행되는 명령
	void OnEnable() {
		if(GameInfo.gameState != GameInfo.GameStates.finish) {
			GameObject go = GameObject.Find("_GameEngine");
			fop = go.GetComponent(typeof(FishObjectPool)) as FishObjectPool;
			ac = go.GetComponent(typeof(AudioController)) as AudioController;
			firstContact = true;
			
			animation["padak"].speed = 1.5f;
        	animation.Play("padak");
			
			transform.localEulerAngles = Vector3.zero;
			rigidbody.freezeRotation = true;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(collision.gameObject.name == "LeftFloor") {
				fop.UnspawnBlueFish(this.gameObject);
			}
			if(collision.gameObject.name == "RightFloor") {
				fop.UnspawnBlueFish(this.gameObject);
			}
			// The bounce pushes away from the center: a fish at x 1.2 gets velocity (0.5, 3, 0),
			// and one at x -1.2 gets (-0.5, 3, 0).
			if(collision.gameObject.name == "Iceberg(Clone)") {
				if(transform.position.x > 0)
					rigidbody.velocity = new Vector3(0.5f, 3f, 0f);
				else
					rigidbody.velocity = new Vector3(-0.5f, 3f, 0f);
				
				if(firstContact) {
					firstContact = false;
					int rVal = Random.Range(0, 2);
					if(rVal == 0)
						transform.localEulerAngles = new Vector3(90, 0, 0);
					else
						transform.localEulerAngles = new Vector3(-90, 0, 0);
				}
				else {
					// Each later hit adds 180 to the x angle, so a fish tilted 90 flips to 270 on
					// the next bounce.
					transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + 180, transform.localEulerAngles.y, transform.localEulerAngles.z);
				}
			}
			// 물고기들끼리 충돌처리를 안하도록
			string tag = collision.gameObject.tag;
			if(tag == "PufferFish" || tag == "GoldFish" || tag == "BlueFish" || tag == "GreenFish" || tag == "Pelican") {
				if(this.gameObject.active == true && collision.gameObject.active == true) {
					Physics.IgnoreCollision(collision.collider, this.collider);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider collision) {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			// 물고기가 메인 물에 부딪히면 거품발생
			if(collision.gameObject.name == "Water") {
				GameObject fishFoamInstantiate = Instantiate(fishFoam) as GameObject;
				fishFoamInstantiate.transform.position = new Vector3(transform.position.x, 5, transform.position.z);
				if(GameInfo.oldGeneration == false) {
					ac.AudioEffectPlayer("effect", 6);
				}
			}
		}
	}
}
