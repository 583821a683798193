/*
 * Runs one gold fish's leap out of the water and back. Each enable, unless the game has finished,
 * resets its flags, places the fish at a fixed start point and rolls it level with a coroutine.
 * Update catches the first frame the fish falls, then holds the rigidbody asleep for about two
 * seconds. It then turns the fish by the sign of x and applies an impulse. Crossing the object
 * named Water creates a fishForm instance and plays a sound; touching either floor hands the fish
 * back to the pool.
 */
using UnityEngine;
using System.Collections;

public class GoldFishControl : MonoBehaviour {
	
	public GameObject fishForm;

	private float previousYPosition;
	private bool makeSleep;
	private float sleepTime;
	
	private bool canTurn;

	private bool keepSleep;

	private float saveStartDropPosition;

	private bool inToOut;

	private FishObjectPool fop;

	private FishControl fc;
	
	private Vector3 hideStartPosition;

	private AudioController ac;
	
	private bool checkOne=true;
	private bool stopDrop=true;
	private bool justOneCheck = true;
	private bool oneTimeRun=true;

	void Start () {


	}

	/// <summary>
	/// Every flag is restored here so each enable replays the same sequence.
	/// </summary>
	void OnEnable () {

		if (GameInfo.gameState != GameInfo.GameStates.finish)
		{
			GameObject obj = GameObject.Find ("_GameEngine");
			fop = obj.GetComponent (typeof(FishObjectPool)) as FishObjectPool;
			ac = obj.GetComponent (typeof(AudioController)) as AudioController;

			previousYPosition=0;
			
			animation.Play ("padak");
			
			makeSleep = false;
			checkOne = true;
			sleepTime = 0f;
			justOneCheck = true;
			inToOut = false;
			canTurn = false;
			keepSleep=false;
			
			saveStartDropPosition=0;
			
			stopDrop=true;
			oneTimeRun=true;
			
			transform.localEulerAngles = Vector3.zero;
			transform.position = new Vector3 (3f,3.5f,-2f);
			rigidbody.freezeRotation = true;
		}
	}
	void Update () {

		if (oneTimeRun)
		{
			oneTimeRun=false;
			StartCoroutine(RotationZWaterOut());
		}

		// previousYPosition starts at 0, so at the 3.5 start height this latches only once y
		// actually falls between frames. It records that frame's height once.
		if (transform.position.y < previousYPosition && checkOne)
		{
			saveStartDropPosition=transform.position.y;
			checkOne = false;
			stopDrop = true;
		}

		previousYPosition = transform.position.y;

		if (!checkOne) {
			// The difference is zero on the latch frame, so this fires on a later frame once y
			// moves. stopDrop keeps it to once.
			if(Mathf.Abs(saveStartDropPosition-transform.position.y)>0f && stopDrop )
			{
				stopDrop=false;
				makeSleep = true;
				keepSleep =true;
				canTurn=true;
			}
		}

		if (makeSleep) {
		} else {
			if(canTurn)
			{
				canTurn=false;

				// Example: x = 1.5 gives "toRight", which also pushes +x.
				if(transform.position.x > 0)
				{
					StartCoroutine(RotateToBack("toRight"));
				}
				else
				{
					StartCoroutine(RotateToBack("toLeft"));
				}
			}

		}

		// Sleep is forced every frame until RotateToBack clears keepSleep, which pins the fish in
		// place. inToOut is also armed for OnTriggerEnter.
		if (keepSleep) {
			rigidbody.Sleep();
			inToOut=true;
		}

		if (makeSleep) {
			sleepTime += Time.deltaTime;
			// At 60 fps this is about 120 frames.
			if (sleepTime >= 2) {
				sleepTime = 0f;
				makeSleep = false;
			}
		}
	}
	IEnumerator RotateToBack(string str)
	{
		if(str == "toRight")
		{
			// Yaw goes 180, 170 … 50, one step per frame: 14 frames.
			for(int a = 180;a>=45;a-=10)
			{
				transform.localEulerAngles = new Vector3 (0,a,0);
				yield return true;

			}
			yield return new WaitForSeconds(0.2f);
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y,20f);
			keepSleep = false;
			rigidbody.WakeUp();

			rigidbody.AddForce (1, 2.2f, -1,ForceMode.Impulse);
		}
		else if(str=="toLeft")
		{
			// Yaw goes 0 … 150: 16 frames.
			for(int a = 0;a<=150;a+=10)
			{
				transform.localEulerAngles = new Vector3 (0,a,0);
				yield return true;
			}
			yield return new WaitForSeconds(0.2f);
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y,20f);
			keepSleep = false;
			rigidbody.WakeUp();

			rigidbody.AddForce (-1, 2.2f,-1,ForceMode.Impulse);
		}

		// Half a second later this rolls z from the 20 just set down to -70.
		StartCoroutine(RotationZWaterIn());
		inToOut=true;
	}
	IEnumerator RotationZWaterIn()
	{
		yield return new WaitForSeconds (.5f);
		for(int a = 20;a>=-70;a-=10)
		{
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x,transform.localEulerAngles.y,a);
			yield return true;
			
		}
	}
	IEnumerator RotationZWaterOut()
	{
		yield return new WaitForSeconds (.2f);
		// After 0.2 s, z rolls 70 … 0 over 8 frames.
		for(int a = 70;a>=0;a-=10)
		{
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x,transform.localEulerAngles.y,a);
			yield return true;
			
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.name == "LeftFloor" )
		{
			fop.UnspawnGoldFish(gameObject);
			FishControl.goldLocation = 0;
		}
		
		if(collision.gameObject.name == "RightFloor")
		{
			fop.UnspawnGoldFish(gameObject);
			FishControl.goldLocation = 0;
		}

		string temp = collision.gameObject.tag;
		if(temp == "PufferFish" || temp== "BlueFish" || temp == "GreenFish")
		{
			// This lets the other fish types pass through this one.
			if(gameObject.active == true && collision.gameObject.active == true)
			{
				Physics.IgnoreCollision(collision.collider,collider);
			}
		}
	}
	
	void OnTriggerExit(Collider collision)
	{
		if(collision.gameObject.name == "Water" && justOneCheck)
		{
			// This lets only the first exit from Water per enable spawn fishForm.
			justOneCheck = false;
			GameObject go = Instantiate (fishForm)as GameObject;
			go.transform.position = new Vector3 (transform.position.x,5,transform.position.z);

			if(!GameInfo.oldGeneration)
			{
				ac.AudioEffectPlayer("effect",6);
			}
		}
	}
	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.name == "Water" && inToOut)
		{
			// This lets the re-entry after the leap spawn fishForm once and reset goldLocation.
			inToOut = false;
			GameObject go = Instantiate (fishForm)as GameObject;
			go.transform.position = new Vector3 (transform.position.x,5,transform.position.z);
			
			FishControl.goldLocation = 0;
			
			if(!GameInfo.oldGeneration)
			{
				ac.AudioEffectPlayer("effect",6);
			}
		}
	}
}
