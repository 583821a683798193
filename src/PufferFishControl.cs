using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one pooled puffer fish: it leaps, hangs puffed at the top for two seconds, turns and
/// falls, splashes, and goes back to the pool on either floor.
/// </summary>
public class PufferFishControl : MonoBehaviour {

	public bool keepSleep;
	public bool canTurn;

	private float previousYPosition;
	private bool makeSleep;
	private float sleepTime;
	private bool checkOne = true;
	private bool inToOut;
	private bool justOneCheck = true;
	private FishObjectPool fop;
	private AudioController ac;
	
	void OnEnable () {
		if (GameInfo.gameState != GameInfo.GameStates.finish)
		{
			GameObject obj = GameObject.Find ("_GameEngine");
			fop = obj.GetComponent (typeof(FishObjectPool)) as FishObjectPool;
			ac = obj.GetComponent (typeof(AudioController)) as AudioController;
			
			animation.Play ("shake");
			
			previousYPosition = 0;
			makeSleep = false;
			sleepTime = 0f;
			checkOne = true;
			inToOut = false;
			justOneCheck = true;
			keepSleep = false;
			canTurn = false;
			rigidbody.freezeRotation = true;
		}
	}
	
	void Update () {
		// The first frame lower than the one before is the top of the leap, where it puffs.
		if (transform.position.y < previousYPosition && checkOne)
		{
			checkOne = false;
			makeSleep = true;
			keepSleep = true;
			canTurn = true;
		}
		previousYPosition = transform.position.y;
		
		if (keepSleep) {
			rigidbody.Sleep();
			inToOut = true;
		}
		SealControl.isPuff = keepSleep;
		
		if (makeSleep) {
			sleepTime += Time.deltaTime;
			if (sleepTime >= 2) {
				sleepTime = 0f;
				makeSleep = false;
				// SealControl clears canTurn when the seal knocks the fish away first.
				if (canTurn) {
					canTurn = false;
					StartCoroutine(RotateToBack(transform.position.x > 0 ? 1f : -1f));
				}
			}
		}
	}
	
	IEnumerator RotateToBack(float side)
	{
		for(int a = 0; a <= 180; a += 20)
		{
			transform.localEulerAngles = new Vector3 (0, a, 0);
			yield return true;
		}
		keepSleep = false;
		rigidbody.WakeUp();
		rigidbody.AddForce (side, 2.2f, -1, ForceMode.Impulse);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name == "LeftFloor" || collision.gameObject.name == "RightFloor")
		{
			fop.UnspawnPufferFish(gameObject);
			FishControl.puffLocation = 0;
		}
		
		string temp = collision.gameObject.tag;
		if(temp == "GoldFish" || temp == "BlueFish" || temp == "GreenFish")
		{
			if(gameObject.active == true && collision.gameObject.active == true)
			{
				Physics.IgnoreCollision(collision.collider, collider);
			}
		}
	}
	
	void OnTriggerExit(Collider collision)
	{
		if(collision.gameObject.name == "Water" && justOneCheck)
		{
			justOneCheck = false;
			if(!GameInfo.oldGeneration)
			{
				ac.AudioEffectPlayer("effect", 6);
			}
		}
	}
	
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.name == "Water" && inToOut)
		{
			inToOut = false;
			if(!GameInfo.oldGeneration)
			{
				ac.AudioEffectPlayer("effect", 6);
			}
		}
	}
}
