/*
 * Drives the player seal on a tilting iceberg. Update picks a facing and a slide from the shared
 * static sealRotation (0, 1 or 2), and the collision and trigger callbacks set the landing, water
 * and reposition flags that Update and the coroutines read back. Touching LeftFloor or RightFloor
 * starts RePositionSeal, which relaunches the seal from x = ±4 toward the middle, and entering
 * Water ends an arcade run and pans the camera. Fish hit above y = 4.5 during play add to the
 * GameInfo totals and pop score text, and in arcade they raise difficulty, size and slipperiness
 * every hundred points. Start must run first, because it looks up the engine, pool, audio and
 * camera components that the other methods use.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour on the seal. Many bool fields below are one-shot latches: one callback sets them,
/// and Update, a coroutine or a later callback clears them.
/// </summary>
public class SealControl : MonoBehaviour {

	/// <summary>
	/// Set on a floor hit and cleared at relaunch or on an iceberg landing. While it is true,
	/// Update leaves the seal's rotation alone, and an iceberg landing works out sealRotation again
	/// from the facing angle.
	/// </summary>
	private bool repositionStatus; // Reposition 하고 난 뒤 잠깐 멈추기 위함.
	private IceControl ic;
	public int count;
	
	private GameObject gameEngine;
	public GameObject score;
	public GameObject shadow;
	public GameObject foam_down;
	public GameObject foam_up;
	public GameObject iceBerg;
	public GameObject dizzy;
	public GameObject dizzyPosition;
	/// <summary>
	/// Dizzy marker spawned once per dizzy spell; DizzyTiming and GameFinishHandler destroy it.
	/// </summary>
	private GameObject instantiatedDizzy;
	public GameObject timer;
	public GameObject timeAdd;
	private GUIText scoreText;
	
	// 0 = 가운데, 1 = 오른쪽, 2 = 왼쪽
	public static int sealRotation;
	/// <summary>
	/// Screen-space point of the first contact with a caught fish, where the score popup is drawn.
	/// </summary>
	private Vector3 screenPos;
	private GameEngine ge;
	private CameraControl cc;
	private AudioController ac;
	/// <summary>
	/// Y angles recorded every frame while sealRotation is 2 (right) or 1 (left). When the seal
	/// enters the other side, a y within ±5° of the stored value picks the flip-over hop instead of
	/// a plain turn.
	/// </summary>
	private float saveRightYAngles;
	private float saveLeftYAngles;
	
	public GameObject pelican;
	private GameObject instantiatedPelican;
	
	/// <summary>
	/// Set by the leftToRight hops and cleared on an iceberg landing when landingAni is false.
	/// </summary>
	private bool playShockAni; // 쇼크먹는거 한 번만 실행
	
	private FishObjectPool fop;
	/// <summary>
	/// Set by RePositionSeal at relaunch. The next iceberg landing clears it and starts
	/// DelayJumpStop.
	/// </summary>
	private bool landingAni; // 랜딩할때 한 번만 실행
	
	/// <summary>
	/// Static and read only here. When false, a puffer is eaten for 10 points; when true, the
	/// puffer stuns the seal.
	/// </summary>
	public static bool isPuff;
	/// <summary>
	/// Set at relaunch so that the seal's own pass through Water is not handled as a fall.
	/// OnTriggerExit plays the rising splash, and an iceberg landing clears it.
	/// </summary>
	private bool inToOut; // 펑텅 한 번만 실행
	/// <summary>
	/// True from the landing after a stunning puffer hit until DizzyTiming clears it. It blocks
	/// steering and stops green, blue and gold fish from scoring.
	/// </summary>
	private bool isDizzy; // 어지러워하는 상황
	/// <summary>
	/// Holds a stunning puffer hit until the next iceberg landing, which turns it into isDizzy.
	/// </summary>
	private bool hitPuffer = false;
	/// <summary>
	/// Raised at the end of RePositionSeal and lowered on the next iceberg landing.
	/// </summary>
	public static bool startReposition = false;
	/// <summary>
	/// Gate that lets only one floor hit start RePositionSeal until that coroutine rearms it.
	/// </summary>
	private bool isReposition = true;
	private bool createDizzyOne = true;
	/// <summary>
	/// Edge flags for the three sealRotation branches in Update. Entering a branch clears its own
	/// flag and rearms the other two, so each entry block runs once per change of side.
	/// </summary>
	private bool isFront = true;
	private bool isLeft = true;
	private bool isRight = true;
	
	public GameObject point1;
	public GameObject point2;
	public GameObject point5;
	public GameObject point10;
	public GameObject scoreEffect;
	public GameObject goldEffect;
	public int pufferCount;
	public int goldCount;
	public int blueCount;
	public int greenCount;
	private bool arcadeFinish = false; // 점프중 게임이 골인됐으면
	/// <summary>
	/// Arcade difficulty steps at 100 through 700 points; each latch lets its step apply once.
	/// </summary>
	private bool change1 = true;
	private bool change2 = true;
	private bool change3 = true;
	private bool change4 = true;
	private bool change5 = true;
	private bool change6 = true;
	private bool change7 = true;
	
	/// <summary>
	/// Lets GamePlayFinish be called only on the first fall into Water in arcade.
	/// </summary>
	private bool callFinishOne = true;
	/// <summary>
	/// On the first play frame, velocity is reset and sealRotation is taken from the iceberg's
	/// tilt.
	/// </summary>
	private bool playFirst = true;
	private bool readyCallOne = true;
	private bool one = true;
	private bool two = true;
	private bool three = true;
	
	/// <summary>
	/// Set on entering Water so that the next iceberg landing plays jumpAfter.
	/// </summary>
	private bool jumpAniTiming = false;
	private bool applyAcceleration = false; // 얼음에 부딪치면 물고기 푸듯 추진력을 더해줌
	private bool landIceberg = true; // 얼음에 착지했으면?
	
	public GameObject fishEffect2;
	
	
	
	/// <summary>
	/// Made in Start and reused. Arcade difficulty steps lower both frictions and assign it to the
	/// collider again.
	/// </summary>
	private PhysicMaterial pm;
	/// <summary>
	/// Swapped onto mainRender by SealChangeDirection: rightTex for moves toward +x, leftTex for
	/// moves toward -x.
	/// </summary>
	public Texture2D leftTex;
	public Texture2D rightTex;
	public GameObject mainRender;
	/// <summary>
	/// Latches so the tiptoe sound plays once per side entry, after the seal has slid 1.5 units
	/// from saveXPos.
	/// </summary>
	private bool playTipToe1 = true;
	private bool playTipToe2 = true;
	
	/// <summary>
	/// Set when a puffer is eaten. Update holds y at 180 while flip plays, then restores the
	/// facing.
	/// </summary>
	private bool flipPlay;
	public GameObject sealEffect;
	public GameObject tipToe;
	/// <summary>
	/// X position on entering side 1 or 2, used to measure slide distance for the tiptoe sound.
	/// </summary>
	private float saveXPos;

	
	
	
	void Start () {
		// Older-generation devices drop the shadow; Update touches the shadow only when
		// oldGeneration is false.
		if(GameInfo.oldGeneration){
			Destroy(shadow);
		}
		gameEngine = GameObject.Find ("_GameEngine");
		ge = gameEngine.GetComponent(typeof(GameEngine)) as GameEngine;
		fop = gameEngine.GetComponent(typeof(FishObjectPool)) as FishObjectPool;
		ac = gameEngine.GetComponent(typeof(AudioController)) as AudioController;
		GameObject mainCamera = GameObject.Find ("MainCamera");
		cc = mainCamera.GetComponent(typeof(CameraControl)) as CameraControl;
		// The score effect is the camera's third child; PlayScoreEffect pulses its scale.
		scoreEffect = mainCamera.transform.GetChild(2).transform.gameObject;
		sealEffect = GameObject.Find("SealEffects");
		tipToe = GameObject.Find("SealTipToe");
		
		pm = new PhysicMaterial();
		
		// Quick play gets 0.04 friction and a pelican. Arcade starts at 0.05, and its difficulty
		// steps lower friction toward 0.
		if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			pm.dynamicFriction = 0.04f;
	        pm.staticFriction = 0.04f;
	        pm.frictionCombine = PhysicMaterialCombine.Maximum;
	        collider.material = pm;
			// Only quick play has a pelican, so every PlayAni call below checks the mode first.
			instantiatedPelican = Instantiate (pelican) as GameObject;
		}
		else{
			pm.dynamicFriction = 0.05f;
	        pm.staticFriction = 0.05f;
	        pm.frictionCombine = PhysicMaterialCombine.Maximum;
	        collider.material = pm;
		}
		
		// Registers this seal with the engine and makes the camera follow it.
		ge.seal = gameObject;
		cc.target = gameObject.transform;
		count = 0;
		animation.Stop();
		animation.Play("clap");
		// Scores are global, so they are zeroed for each new seal.
		GameInfo.greenScore = 0;
		GameInfo.blueScore = 0;
		GameInfo.goldScore = 0;
		GameInfo.pufferScore = 0;
		GameInfo.totalScore = 0;
		
		// Gravity is global: -15 replaces Unity's default of about -9.81 for every rigidbody in
		// the scene.
		Physics.gravity = new Vector3(0, -15f, 0);
		
		if(AudioListener.pause == true){	// Android Pause Check
			AudioListener.pause = false;
		}
	}
	
	/// <summary>
	/// Plays effect 15 twice, 1 s and then 0.2 s later. AudioEffectPlayer drops both unless the
	/// game is in play state.
	/// </summary>
	IEnumerator PlaySealAudio(){
		yield return new WaitForSeconds(1f);
		AudioEffectPlayer(15);
		yield return new WaitForSeconds(0.2f);
		AudioEffectPlayer(15);
	}
	
	
	void Update () {
		
		if(GameInfo.oldGeneration == false){
			
			// Hides the shadow while the seal's z roll lies between 90° and 270°, that is, while
			// it is upside down, for example mid-spin.
			if(transform.localEulerAngles.z >= 90 && transform.localEulerAngles.z <= 270){
				shadow.active = false;
			}
			else{
				shadow.active = true;
			}
		}
		
		if (GameInfo.gameState == GameInfo.GameStates.ready)
		{
			if(readyCallOne){
				readyCallOne = false;
				animation.Play("clap");
			}
			
			// In ready state the seal is pinned to x = 0, z = 0 and tilts with the iceberg. Clap
			// plays once, then idle_1 takes over after it ends.
			transform.position = new Vector3(0, transform.position.y, 0);
			transform.localEulerAngles = new Vector3(0, 0, iceBerg.transform.localEulerAngles.z);
			
			if(!animation.IsPlaying("clap")){
				animation.Play("idle_1");
			}
		}
		else if (GameInfo.gameState == GameInfo.GameStates.play)
		{
			if(isDizzy == false){
				if(playFirst){
					playFirst = false;
					rigidbody.velocity = Vector3.zero;
	
					// Starting side comes from the iceberg's tilt: z in (2, 15) gives 2 and z in
					// (340, 358) gives 1. A near-level tilt keeps whatever the static sealRotation
					// already holds.
					if (iceBerg.transform.localEulerAngles.z > 2 && iceBerg.transform.localEulerAngles.z < 15) {
						sealRotation = 2;
					}
					else if (iceBerg.transform.localEulerAngles.z > 340 && iceBerg.transform.localEulerAngles.z < 358) {
						sealRotation = 1;
					}
				}

				// 가운데
				if(sealRotation == 0 && landIceberg == true){	// 착지 전 위치 순환 방지
					if(isFront){
						// 이전 플래그 아무것도 없음
						isFront = false;
						isLeft = true;
						isRight = true;
						
						if(repositionStatus == false){
							transform.localEulerAngles = Vector3.zero;
							if(jumpAniTiming == false && animation.IsPlaying("jumpKeep") == false){
							}
						}
						tipToe.audio.Stop();
					}
					// While centred, the seal stays in idle_1.
					animation.Play("idle_1");
				}

				// 왼쪽
				else if(sealRotation == 1 && landIceberg == true){	// 착지 전 위치 순환 방지
					
					// Entry block for side 1. It rearms the other flags, records x for the tiptoe
					// check, and picks a move: if y is still within ±5° of the last angle held on
					// side 2 (for example 270 ± 5), it starts rightToLeft; otherwise it starts
					// turnLeft.
					if(isLeft){
						isFront = true;
						isLeft = false;
						isRight = true;
						saveXPos = transform.position.x;
						playTipToe1 = true;
						if(transform.localEulerAngles.y > saveRightYAngles-5 && transform.localEulerAngles.y < saveRightYAngles+5){
							StartCoroutine("SealChangeDirection", "rightToLeft");
						}
						else{
							StartCoroutine("SealChangeDirection", "turnLeft");
						}
					}
					
					// Tiptoe sound after a 1.5-unit slide, on newer devices only.
					if(Mathf.Abs(saveXPos - transform.position.x) > 1.5f && playTipToe1){
						if(GameInfo.oldGeneration == false){
							playTipToe1 = false;
							tipToe.audio.volume = GameInfo.fxVolume;
							tipToe.audio.Play();
						}
					}
					
					// Updated every frame so that side 2's entry block can compare against it.
					saveLeftYAngles = transform.localEulerAngles.y;
					
					if(repositionStatus == false){
						if(animation.IsPlaying("flip") == false){
							// Faces +x (y 90) with an x tilt of 360 minus the iceberg z, so an
							// iceberg at z 350 gives x 10 and the body follows the slope. Skipped
							// during a reposition or a flip.
							transform.localEulerAngles = new Vector3(360f - iceBerg.transform.localEulerAngles.z, 90, 0);
						}
					}
					
					// If only dizzy is still playing, fin takes over.
					if(animation.IsPlaying("idle_1") == false && jumpAniTiming == false &&
						animation.IsPlaying("jumpAfter") == false && animation.IsPlaying("jumpKeep") == false 
						&& animation.IsPlaying("flip") == false){
						if(animation.IsPlaying("dizzy")){
							animation.Play("fin");
						}
					}
				}
				
				// 오른쪽
				else if(sealRotation == 2 && landIceberg == true){	// 착지 전 위치 순환 방지
					
					// Mirror of side 1: compares against the last angle held on side 1 and picks
					// leftToRight or turnRight.
					if(isRight){
						isFront = true;
						isLeft = true;
						isRight = false;
						saveXPos = transform.position.x;
						playTipToe2 = true;
						if(transform.localEulerAngles.y > saveLeftYAngles-5 && transform.localEulerAngles.y < saveLeftYAngles+5){
							StartCoroutine("SealChangeDirection", "leftToRight");
						}
						else{
							StartCoroutine("SealChangeDirection", "turnRight");
						}
					}
					
					if(Mathf.Abs(saveXPos - transform.position.x) > 1.5f && playTipToe2){
						if(GameInfo.oldGeneration == false){
							playTipToe2 = false;
							tipToe.audio.volume = GameInfo.fxVolume;
							tipToe.audio.Play();
						}
					}
					
					// Updated every frame so that side 1's entry block can compare against it.
					saveRightYAngles = transform.localEulerAngles.y;
					
					if(repositionStatus == false){
						if(animation.IsPlaying("flip") == false){
							// Faces -x (y 270) with an x tilt equal to the iceberg z.
							transform.localEulerAngles = new Vector3(iceBerg.transform.localEulerAngles.z, 270, 0);
						}
					}
					
					if(animation.IsPlaying("idle_1") == false && jumpAniTiming == false &&
						animation.IsPlaying("jumpAfter") == false && animation.IsPlaying("jumpKeep") == false 
						&& animation.IsPlaying("flip") == false){
						if(animation.IsPlaying("dizzy")){
							animation.Play("fin");
						}
					}
				}
				
				
				// 빙하가 회전중이면 추진력을 더해 줌
				if(GameInfo.gameMode == GameInfo.GameModes.arcade && applyAcceleration == true){
					if(GameInfo.gameDifficulty == 1){
						float acceForce = 0.5f; 
						if(sealRotation == 1) acceForce = 0.5f;
						else if(sealRotation == 2) acceForce = -0.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 2){
						float acceForce = 1f; 
						if(sealRotation == 1) acceForce = 1f;
						else if(sealRotation == 2) acceForce = -1f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 3){
						float acceForce = 1.5f; 
						if(sealRotation == 1) acceForce = 1.5f;
						else if(sealRotation == 2) acceForce = -1.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 4){
						float acceForce = 2.0f; 
						if(sealRotation == 1) acceForce = 2.5f;
						else if(sealRotation == 2) acceForce = -2.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 5){
						float acceForce = 3.5f; 
						if(sealRotation == 1) acceForce = 3.5f;
						else if(sealRotation == 2) acceForce = -3.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 6){
						float acceForce = 4.5f; 
						if(sealRotation == 1) acceForce = 4.5f;
						else if(sealRotation == 2) acceForce = -4.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
					else if(GameInfo.gameDifficulty == 7){
						float acceForce = 5.5f; 
						if(sealRotation == 1) acceForce = 5.5f;
						else if(sealRotation == 2) acceForce = -5.5f;
						rigidbody.AddForce(acceForce, 0, 0, ForceMode.Force);
					}
				}
			}
		}
		else if (GameInfo.gameState == GameInfo.GameStates.finish)
		{
			// At finish, a landed seal is squared up, its sideways speed is zeroed and it claps.
			// Arcade also waits for arcadeFinish, which only a landing after finish sets.
			tipToe.audio.Stop();
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
				if(landIceberg == true){
					transform.position = new Vector3(transform.position.x, transform.position.y, 0);
					transform.localEulerAngles = new Vector3(0,0,0);
					rigidbody.velocity = new Vector3(0,rigidbody.velocity.y,0);
					animation.Play("clap");
				}
			}
			else if(GameInfo.gameMode == GameInfo.GameModes.arcade){
				if(arcadeFinish && landIceberg == true){
					transform.position = new Vector3(transform.position.x, transform.position.y, 0);
					transform.localEulerAngles = new Vector3(0,0,0);
					rigidbody.velocity = new Vector3(0,rigidbody.velocity.y,0);
					animation.Play("clap");
				}
			}
		}
		
		// 똥글똥글 현상
		if(isDizzy){
			tipToe.audio.Stop();
			if(transform.position.x > 0){
				transform.localEulerAngles = new Vector3(iceBerg.transform.localEulerAngles.z,270,0);
			}
			else{
				transform.localEulerAngles = new Vector3(360f - iceBerg.transform.localEulerAngles.z,90,0);
			}
			rigidbody.velocity = new Vector3(0,rigidbody.velocity.y,0);

			if(createDizzyOne){
				createDizzyOne = false;
				instantiatedDizzy = Instantiate(dizzy) as GameObject;
				if(transform.position.x > 0){
					instantiatedDizzy.transform.localEulerAngles = new Vector3(45, 0, 30);
				}
				else{
					instantiatedDizzy.transform.localEulerAngles = new Vector3(45, 0, 330);
				}
			}
			
			// The marker follows dizzyPosition every frame at z 0.2.
			instantiatedDizzy.transform.position = new Vector3(dizzyPosition.transform.position.x, dizzyPosition.transform.position.y, 0.2f);
		}
		
		
		// During flip, y is forced to 180. When flip ends, the seal faces back toward x = 0 with
		// the slope tilt.
		if(flipPlay){
			if(animation.IsPlaying("flip")){	// turn_head와 동시 재생함.
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,180,transform.localEulerAngles.z);
			}
			else{
				flipPlay = false;
				if(transform.position.x > 0){
					transform.localEulerAngles = new Vector3(iceBerg.transform.localEulerAngles.z,270,0);
				}
				else{
					transform.localEulerAngles = new Vector3(360f - iceBerg.transform.localEulerAngles.z,90,0);
				}
			}
		}
		else{
			// Otherwise z is held at 0. flipPlay skips this, so the z of -1 set on a puffer catch
			// lasts for the whole flip.
			transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		}
	}
	
	
	/// <summary>
	/// Hop or turn started from Update's side entry blocks; str picks the case. The hops clear
	/// landIceberg and applyAcceleration, so steering and pushing stop until the next iceberg
	/// contact.
	/// </summary>
	IEnumerator SealChangeDirection(string str){
		tipToe.audio.Stop();
		// Hop strength grows with distance from centre on the -x side. x in (-1, 0) gives (0.5,
		// 4); (-1.75, -1] gives (0.6, 5); (-2.425, -1.75] gives a full jump of (0.7, 8) with a
		// spin. Anywhere else gives only a (0.5, 1) nudge that leaves landIceberg set.
		if(str=="rightToLeft"){
			mainRender.renderer.material.SetTexture("_MainTex", rightTex);
			if(transform.position.x < 0 && transform.position.x > -1f){
				transform.localEulerAngles = new Vector3(0,90,0);
				tipToe.audio.Stop();
				applyAcceleration = false;
				landIceberg = false;
				rigidbody.velocity = new Vector3(0.5f, 4f, 0);
			}
			else if(transform.position.x <= -1f && transform.position.x > -1.75f){
				tipToe.audio.Stop();
				transform.localEulerAngles = new Vector3(0,90,0);
				applyAcceleration = false;
				landIceberg = false;
				rigidbody.velocity = new Vector3(0.6f, 5f, 0);
			}
			else if(transform.position.x <= -1.75f && transform.position.x > -2.425f){
				applyAcceleration = false;
				landIceberg = false;
				animation.PlayQueued("jumpKeep",QueueMode.PlayNow);
				tipToe.audio.Stop();
				AudioEffectPlayer(11);
				rigidbody.velocity = new Vector3(0.7f, 8f, 0);
				// Spins about x from 360 to 0 in 20° steps, one per frame (19 frames), then faces
				// +x.
				for(int i = 360; i >= 0; i-=20){
					transform.localEulerAngles = new Vector3(i,270,0);
					yield return true;
				}
				transform.localEulerAngles = new Vector3(0,90,0);
			}
			else{
				rigidbody.velocity = new Vector3(0.5f, 1f, 0);
			}
		}
		else if(str=="leftToRight"){
			// Mirror on the +x side with bands [0, 1), [1, 1.75) and [1.75, 2.425) and negative x
			// speeds. Each hop here also sets playShockAni.
			mainRender.renderer.material.SetTexture("_MainTex", leftTex);
			if(transform.position.x >= 0 && transform.position.x < 1f){
				playShockAni = true;
				transform.localEulerAngles = new Vector3(0,-90,0);
				applyAcceleration = false;
				landIceberg = false;
				tipToe.audio.Stop();
				rigidbody.velocity = new Vector3(-0.5f, 4f, 0);
			}
			else if(transform.position.x >= 1f && transform.position.x < 1.75f){
				playShockAni = true;
				applyAcceleration = false;
				landIceberg = false;
				transform.localEulerAngles = new Vector3(0,-90,0);
				tipToe.audio.Stop();
				rigidbody.velocity = new Vector3(-0.6f, 5f, 0);
			}
			else if(transform.position.x >= 1.75f && transform.position.x < 2.425f){
				
				landIceberg = false;
				playShockAni = true;
				applyAcceleration = false;
				animation.PlayQueued("jumpKeep",QueueMode.PlayNow);
				tipToe.audio.Stop();
				AudioEffectPlayer(11);
				rigidbody.velocity = new Vector3(-0.7f, 8f, 0);
				for(int i = 360; i >= 0; i-=20){
					transform.localEulerAngles = new Vector3(i, 90, 0);
					yield return true;
				}
				transform.localEulerAngles = new Vector3(0, 270, 0);
			}
			else{
				rigidbody.velocity = new Vector3(-0.5f, 1f, 0);
			}
		}
		else if(str=="turnLeft"){
			// turnLeft rotates y from 0 to 90 in 30° steps over four frames while drifting at
			// (0.5, 1). turnRight does the same toward -90 with a -x drift.
			mainRender.renderer.material.SetTexture("_MainTex", rightTex);
			rigidbody.velocity = new Vector3(0.5f, 1f, 0);
			for(int i = 0; i <= 90; i+=30){
				transform.localEulerAngles = new Vector3(0,i,0);
				yield return true;
			}
		}
		else if(str=="turnRight"){
			mainRender.renderer.material.SetTexture("_MainTex", leftTex);
			rigidbody.velocity = new Vector3(-0.5f, 1f, 0);
			for(int i = 0; i >= -90; i-=30){
				transform.localEulerAngles = new Vector3(0,i,0);
				yield return true;
			}
		}
		
	
	}
	
	
	
	void OnCollisionStay(Collision collision){
		// Matched by name, so only an instantiated iceberg counts.
		if(collision.gameObject.name == "Iceberg(Clone)"){
			if(GameInfo.gameState == GameInfo.GameStates.play){
				applyAcceleration = true;
				landIceberg = true;
				
				// On either side, falls back to fin when no fin, dizzy or jumpKeep clip is
				// playing.
				if(sealRotation == 1 || sealRotation == 2){
					if(!animation.IsPlaying("fin") && !animation.IsPlaying("dizzy") &&  !animation.IsPlaying("jumpKeep")){
						animation.Play("fin");
					}
				}

			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		
		
		// A floor hit starts a relaunch from the opposite side: LeftFloor passes 2, RightFloor
		// passes 1.
		if(collision.gameObject.name == "LeftFloor" && isReposition){
			isReposition = false;
			repositionStatus = true;
			StartCoroutine("RePositionSeal", 2);	// 물개가 가운데로 리포지션. 2는 바로 R	/L로 들어가지 않기 위한 값
		}
		if(collision.gameObject.name == "RightFloor" && isReposition){
			isReposition = false;
			repositionStatus = true;
			StartCoroutine("RePositionSeal", 1);	// 물개가 가운데로 리포지션. 1은 바로 L로 들어가지 않기위한 값
		}
		
		// Iceberg landing: restores the push and landing flags, ends the water pass, and uses up
		// one-shot latches set while in the air.
		if(collision.gameObject.name == "Iceberg(Clone)"){
			applyAcceleration = true;
			landIceberg = true;
			inToOut = false;
			if(landingAni == false && playShockAni == true){
				playShockAni = false;
			}
			
			// A relaunch's jumpKeep is cut on landing, and jumpAfter plays if the seal came out of
			// Water.
			if(animation.IsPlaying("jumpKeep")){
				animation.Stop();
			}
			
			if(jumpAniTiming){
				animation.Play("jumpAfter");
				jumpAniTiming = false;
			}
			
			startReposition = false;
			// A landing during a reposition picks the side from the facing: y in (75, 105) gives
			// 1, y in (255, 285) gives 2, and any other y leaves sealRotation unchanged.
			if(repositionStatus){
				if(transform.localEulerAngles.y > 75 && transform.localEulerAngles.y < 105){
					sealRotation = 1;
				}
				else if(transform.localEulerAngles.y > 255 && transform.localEulerAngles.y < 285){
					sealRotation = 2;
				}
				repositionStatus = false;
			}
			
			// A stunning puffer hit taken in the air only becomes dizziness on landing.
			if(hitPuffer){
				hitPuffer = false;
				isDizzy = true;
				animation.PlayQueued("dizzy", QueueMode.PlayNow);
			}
			
			if(GameInfo.gameState == GameInfo.GameStates.finish && GameInfo.gameMode == GameInfo.GameModes.arcade){
				arcadeFinish = true;
			}
			
			if(landingAni){
				landingAni = false;
				StartCoroutine("DelayJumpStop");
			}
		}
		
		if(GameInfo.gameState == GameInfo.GameStates.play){
			switch(collision.gameObject.tag){
				case "PufferFish" :
				case "GoldFish" :
				case "BlueFish" :
				case "GreenFish" :
	
					// Fish count only when the seal is above y = 4.5.
					if(transform.position.y > 4.5f){
						if(GameInfo.gameState == GameInfo.GameStates.play){
							// Popup position is the first contact projected to screen space, with
							// z set to 1.
							screenPos = Camera.main.WorldToScreenPoint(collision.contacts[0].point);
							screenPos.z = 1;		// contacts = 접촉한 면의 (Point = 점, Normal = 수직벡터, Separation = 가리움, Point = 접촉점)
							// Green is worth 1, blue 2 and gold 5. A dizzy seal scores none of
							// them, and those fish are not unspawned.
							if(collision.gameObject.tag == "GreenFish"){
								if(isDizzy==false){
									GameInfo.totalScore++;
									GameInfo.greenScore++;
									StartCoroutine(PointTextTiming(screenPos, "1"));
									fop.UnspawnGreenFish(collision.gameObject);
									if(GameInfo.oldGeneration == false){
										AudioEffectPlayer(8);
									}
								}
							}
							else if(collision.gameObject.tag == "BlueFish"){
								if(isDizzy==false){
									GameInfo.totalScore+=2;
									GameInfo.blueScore++;
									StartCoroutine(PointTextTiming(screenPos, "2"));
									fop.UnspawnBlueFish(collision.gameObject);
									if(GameInfo.oldGeneration == false){
										AudioEffectPlayer(8);
									}
								}
							}
							else if(collision.gameObject.tag == "GoldFish"){
								if(isDizzy==false){
									GameInfo.totalScore+=5;
									GameInfo.goldScore++;
									if(GameInfo.oldGeneration == false){
										AudioEffectPlayer(7);
									}
									// The gold effect is placed 0.5 in x from the fish toward the
									// centre side and 0.2 below it.
									GameObject instantiatedGoldEffect = Instantiate(goldEffect) as GameObject;
									if(transform.position.x > 0){
										instantiatedGoldEffect.transform.position = new Vector3(collision.transform.position.x - 0.5f, collision.transform.position.y - 0.2f, 1);
									}
									else{
										instantiatedGoldEffect.transform.position = new Vector3(collision.transform.position.x + 0.5f, collision.transform.position.y - 0.2f, 1);
									}
									StartCoroutine("PlayScoreEffect", 5);
									StartCoroutine(PointTextTiming(screenPos, "5"));
									fop.UnspawnGoldFish(collision.gameObject);
									if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
										instantiatedPelican.transform.GetChild(1).GetComponent<PelicanQuickControl>().PlayAni(2);
									}
								}
							}
							else if(collision.gameObject.tag == "PufferFish"){
								// With isPuff false, a puffer is eaten for 10 points, an effect
								// and a pulse, then moved to z = -1 for the flip. The popup for 10
								// shows no text, but in quick play it adds 10 s to the timer.
								if(isPuff==false){
									GameInfo.totalScore+=10;
									GameInfo.pufferScore++;
									
									GameObject instantiatedFishEffect2 = Instantiate(fishEffect2) as GameObject;
									if(transform.position.x > 0){
										instantiatedFishEffect2.transform.position = new Vector3(collision.transform.position.x - 0.5f, collision.transform.position.y - 0.5f, 1);
									}
									else{
										instantiatedFishEffect2.transform.position = new Vector3(collision.transform.position.x + 0.5f, collision.transform.position.y - 0.5f, 1);
									}
									
									StartCoroutine("PlayScoreEffect", 10);
									StartCoroutine(PointTextTiming(screenPos, "10"));
									fop.UnspawnPufferFish(collision.gameObject);
									if(GameInfo.oldGeneration == false){
										AudioEffectPlayer(9);
									}
									transform.position = new Vector3(transform.position.x, transform.position.y, -1);
									flipPlay = true;
									if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
										instantiatedPelican.transform.GetChild(1).GetComponent<PelicanQuickControl>().PlayAni(4);
									}
								}
								else{
									// With isPuff true, the puffer stuns: the animation stops, a
									// downward impulse of 50 is applied, and the facing is set by
									// side. DizzyTiming starts now, so its 3 s count from the hit,
									// not from the landing.
									if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
										instantiatedPelican.transform.GetChild(1).GetComponent<PelicanQuickControl>().PlayAni(3);
									}
									AudioEffectPlayer(3);	// 폭탄 물고기 음성

									animation.Stop();
									rigidbody.AddForce(0,-50,0,ForceMode.Impulse);
									if(transform.position.x > 0){
										transform.localEulerAngles = new Vector3(360f - iceBerg.transform.localEulerAngles.z,90,0);
									}	// 이 부분이 빙하가 회전하고 씰이 한바퀴돌아 폭탄 물고기를 먹을 시 좌표가 누적되는 것을 방지 함
									else{
										transform.localEulerAngles = new Vector3(iceBerg.transform.localEulerAngles.z,270,0);
									}

									hitPuffer = true;
									StartCoroutine("DizzyTiming");
									(collision.gameObject.GetComponent(typeof(PufferFishControl)) as PufferFishControl).keepSleep = false;
									(collision.gameObject.GetComponent(typeof(PufferFishControl)) as PufferFishControl).canTurn = false;
									// Keeps the puffer's rigidbody awake so that the impulse below
									// moves it.
									collision.rigidbody.WakeUp();				// 계속 스피닝을 돌도록 호출 (매질이 멈추는 것을 방지)
									// The puffer is knocked up and toward -z, in +x when the seal
									// is at x > 0 and in -x otherwise.
									if(transform.position.x > 0){
										collision.rigidbody.AddForce(1,2,-2,ForceMode.Impulse);
									}
									else{
										collision.rigidbody.AddForce(-1,2,-2,ForceMode.Impulse);
									}
								}
							}
						}
						
						// Difficulty is checked after every fish contact above 4.5, even one that
						// scored nothing. The else-if chain applies at most one step per contact,
						// in order. Reaching 100 sets difficulty 1, adds 0.1 to the scale and sets
						// friction to 0.04; by 500, friction is 0. Steps 6 and 7 only raise the
						// difficulty.
						if(GameInfo.gameMode == GameInfo.GameModes.arcade){
							// 점수에 따른 난이도 조정
							if(GameInfo.totalScore >= 100 && change1){
								change1 = false;
								transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
								GameInfo.gameDifficulty = 1;
								
								pm.dynamicFriction = 0.04f;
				        		pm.staticFriction = 0.04f;
				        		pm.frictionCombine = PhysicMaterialCombine.Maximum;
				        		collider.material = pm;
							}
							else if(GameInfo.totalScore >= 200 && change2){
								change2 = false;
								transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
								GameInfo.gameDifficulty = 2;
								
								pm.dynamicFriction = 0.03f;
				        		pm.staticFriction = 0.03f;
				        		pm.frictionCombine = PhysicMaterialCombine.Maximum;
				        		collider.material = pm;
							}
							else if(GameInfo.totalScore >= 300 && change3){
								change3 = false;
								transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
								GameInfo.gameDifficulty = 3;
								
								pm.dynamicFriction = 0.02f;
				        		pm.staticFriction = 0.02f;
				        		pm.frictionCombine = PhysicMaterialCombine.Maximum;
				        		collider.material = pm;
							}
							else if(GameInfo.totalScore >= 400 && change4){
								change4 = false;
								transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
								GameInfo.gameDifficulty = 4;
								
								pm.dynamicFriction = 0.01f;
				        		pm.staticFriction = 0.01f;
				        		pm.frictionCombine = PhysicMaterialCombine.Maximum;
				        		collider.material = pm;
							}
							else if(GameInfo.totalScore >= 500 && change5){
								change5 = false;
								transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
								GameInfo.gameDifficulty = 5;
								
								pm.dynamicFriction = 0f;
				        		pm.staticFriction = 0f;
				        		pm.frictionCombine = PhysicMaterialCombine.Maximum;
				        		collider.material = pm;
							}
							else if(GameInfo.totalScore >= 600 && change6){
								change6 = false;
								GameInfo.gameDifficulty = 6;
							}
							else if(GameInfo.totalScore >= 700 && change7){
								change7 = false;
								GameInfo.gameDifficulty = 7;
							}
						}
					}
				break;
			}
		}
	}
	
	/// <summary>
	/// Pulses the score effect from its base scale (16.7, 7, 1) up to about 1.3 times and back in
	/// 0.05 steps, one per frame, then sets the base scale exactly.
	/// </summary>
	IEnumerator PlayScoreEffect(int jumsu){
		
		for(float i = 1f; i <= 1.3f; i+=0.05f){
			scoreEffect.transform.localScale = new Vector3(16.7f,7f,1) * i;
			yield return true;
		}
		for(float i = 1.3f; i >= 1f; i-=0.05f){
			scoreEffect.transform.localScale = new Vector3(16.7f,7f,1) * i;
			yield return true;
		}
		scoreEffect.transform.localScale = new Vector3(16.7f,7f,1);
	}
	
	/// <summary>
	/// After a relaunch landing, waits 0.2 s and then replaces the whole velocity, vertical speed
	/// included, with 0.05 along the seal's local x turned into world space. The sign depends on
	/// which side of x = 0 the seal is on.
	/// </summary>
	IEnumerator DelayJumpStop(){
		if(GameInfo.oldGeneration == false){
			AudioEffectPlayer(2);
		}
		yield return new WaitForSeconds(0.2f);
		if(transform.position.x > 0){
			rigidbody.velocity = transform.TransformDirection(new Vector3(-0.05f, 0f, 0));
		}
		else{
			rigidbody.velocity = transform.TransformDirection(new Vector3(0.05f, 0f, 0));
		}
	}
	
	/// <summary>
	/// Ends dizziness 3 s after the hit and removes the marker, rearming createDizzyOne for the
	/// next spell.
	/// </summary>
	IEnumerator DizzyTiming()
    {
		yield return new WaitForSeconds(3f);
		isDizzy = false;
		if(instantiatedDizzy != null){
			Destroy(instantiatedDizzy);
			createDizzyOne = true;
		}
    }
	
	/// <summary>
	/// Entering Water stops steering and arms jumpAfter. Unless this is the relaunch pass, the seal
	/// splashes at y 5 and the camera pans: x &gt; 0 sets moveLeft, x &lt; 0 sets moveRight, and x
	/// of exactly 0 changes nothing.
	/// </summary>
	void OnTriggerEnter(Collider collision){
		if(collision.gameObject.name == "Water"){
			jumpAniTiming = true;
			landIceberg = false;
			applyAcceleration = false;
			tipToe.audio.Stop();
			if(inToOut == false){
				GameObject instantiatedDown = Instantiate(foam_down)as GameObject;
				instantiatedDown.transform.position = new Vector3(transform.position.x, 5, transform.position.z);
				AudioEffectPlayer(5);
				
				if(transform.position.x > 0){
					cc.moveLeft = true;
					cc.moveLeftBack = false;
					cc.moveRight = false;
					cc.moveRightBack = false;
				}
				else if(transform.position.x < 0){
					cc.moveRight = true;
					cc.moveRightBack = false;
					cc.moveLeft = false;
					cc.moveLeftBack = false;
				}
				
				// In arcade, the first fall ends the game once; in quick play, the pelican reacts
				// instead.
				if(GameInfo.gameMode == GameInfo.GameModes.arcade){
					if(callFinishOne == true){
						callFinishOne = false;
						ge.GamePlayFinish();
						ac.AudioEffectPlayer("effect", 10);
					}
				}
				else if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
					instantiatedPelican.transform.GetChild(1).GetComponent<PelicanQuickControl>().PlayAni(1);
				}
			}
		}
	}
	
	/// <summary>
	/// Only the relaunch pass, marked by inToOut, gets the rising splash; clearing the flag here
	/// makes it play once.
	/// </summary>
	void OnTriggerExit(Collider collision){
		if(collision.gameObject.name == "Water" && inToOut){
			inToOut = false;
			GameObject instantiatedUp = Instantiate(foam_up)as GameObject;
			instantiatedUp.transform.position = new Vector3(transform.position.x, 5, transform.position.z);
			AudioEffectPlayer(5);
		}
	}
	
	/// <summary>
	/// Updates the score TextMesh, then shows the popup for jumsu at the screen point for 0.5 s: 32
	/// px for 1, 40 px for 2, and 50 px lowered 20 px for 5. The null check covers a popup
	/// destroyed during the wait.
	/// </summary>
	IEnumerator PointTextTiming(Vector3 _point, string jumsu)
    {
		if(GameInfo.totalScore.ToString().Length == 2 && one){
			one = false;
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			}
		}
		else if(GameInfo.totalScore.ToString().Length == 3 && two){
			two = false;
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			}
		}
		else if(GameInfo.totalScore.ToString().Length == 4 && three){
			three = false;
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
			}
		}
		
		score.GetComponent<TextMesh>().text = GameInfo.totalScore.ToString();
		
		if(jumsu == "1"){
			point1.guiTexture.pixelInset = new Rect(_point.x, _point.y, 32, 32);
			point1.active = true;
			yield return new WaitForSeconds(0.5f);
			if(point1 != null){
				point1.active = false;
			}
		}
		else if(jumsu == "2"){
			point2.guiTexture.pixelInset = new Rect(_point.x, _point.y, 40, 40);
			point2.active = true;
			yield return new WaitForSeconds(0.5f);
			if(point2 != null){
				point2.active = false;
			}
		}
		else if(jumsu == "5"){
			point5.guiTexture.pixelInset = new Rect(_point.x, _point.y - 20, 50, 50);
			point5.active = true;
			yield return new WaitForSeconds(0.5f);
			if(point5 != null){
				point5.active = false;
			}
		}
		else if(jumsu == "10"){
		
			// jumsu 10 has no popup. In quick play it spawns timeAdd and adds 10 to the countdown.
			if(GameInfo.gameMode == GameInfo.GameModes.quickPlay){
				Instantiate(timeAdd);
				(timer.GetComponent(typeof(CountDownTimer)) as CountDownTimer).timeLeft += 10;
			}
		}
    }
	
	/// <summary>
	/// Relaunch after a floor hit. gubun becomes sealRotation at once, the camera starts panning
	/// back after 1.2 s, and 0.3 s later the seal is teleported to x = ±4, y = 4.2, faced toward
	/// centre and thrown inward. gubun 2 lands at x = 4 with an impulse of (-6.5, 16); gubun 1
	/// mirrors this.
	/// </summary>
	IEnumerator RePositionSeal(int gubun){	// 좌우
		sealRotation = gubun;
		yield return new WaitForSeconds(1.2f);
		
		// Arcade resets the scale to 1, dropping the growth added by difficulty steps.
		if(GameInfo.gameMode == GameInfo.GameModes.arcade){
			transform.localScale = new Vector3(1f, 1f, 1f);	// 빅 => 노말
		}
		
		if(gubun == 2){	// 왼쪽
			cc.moveLeft = false;
			cc.moveLeftBack = true;
		}
		else if(gubun == 1){
			cc.moveRight = false;
			cc.moveRightBack = true;
		}
		
		yield return new WaitForSeconds(0.3f);
		if(gubun == 2){		// 왼쪽  sealRotation = 0 && 벽에 닿았으면 4로 이동 && 벽이 거기에 존재
			transform.localEulerAngles = new Vector3(0, 270, 0);
			transform.position = new Vector3(4.0f, 4.2f, 0);
			// Marks the next Water crossing as the relaunch pass rather than a fall.
			inToOut = true;
			rigidbody.AddForce(-6.5f, 16f, 0.0f, ForceMode.Impulse);
			landingAni = true;
		}
		else if(gubun == 1){
			transform.localEulerAngles = new Vector3(0, 90, 0);
			transform.position = new Vector3(-4.0f, 4.2f, 0);
			inToOut = true;
			rigidbody.AddForce(6.5f, 16f, 0.0f, ForceMode.Impulse);
			landingAni = true;
		}
		// Rearms the floor gate and hands rotation control back to Update.
		repositionStatus = false;
		isReposition = true;
		
		startReposition = true;

        // Relaunch animation: jumpStart, then jumpKeep once it completes.
        animation.Stop();
		animation.Play("jumpStart");
		animation.PlayQueued("jumpKeep", QueueMode.CompleteOthers);
	}
	
	/// <summary>
	/// Removes a live dizzy marker at game end.
	/// </summary>
	public void GameFinishHandler(){
		if(instantiatedDizzy != null){
			Destroy(instantiatedDizzy);
		}
	}
	
	/// <summary>
	/// Zeroes every GameInfo score counter, as Start does, and claps.
	/// </summary>
	public void ResetScore(){
		GameInfo.greenScore = 0;
		GameInfo.blueScore = 0;
		GameInfo.goldScore = 0;
		GameInfo.pufferScore = 0;
		GameInfo.totalScore = 0;
		
		animation.Play("clap");
	}
	
	/// <summary>
	/// Plays effect num from the AudioController list, only during play and only for num below 18.
	/// Effect 8 uses the seal's own source and replaces its clip, so a new catch restarts it.
	/// Effects 7 and 9 go to the SealEffects source. All others overlap through PlayOneShot.
	/// </summary>
	public void AudioEffectPlayer(int num){
		
		if (GameInfo.gameState == GameInfo.GameStates.play){
			
			if(num < 18){
				if(num == 8){
					audio.volume = GameInfo.fxVolume;
					audio.clip = ac.Effects[num];
					audio.Play();
				}
				else if(num == 7 || num == 9){
					sealEffect.audio.volume = GameInfo.fxVolume;
					sealEffect.audio.clip = ac.Effects[num];
					sealEffect.audio.Play();
				}
				else{
					audio.volume = GameInfo.fxVolume;
					audio.PlayOneShot(ac.Effects[num]);
				}
			}
		}
	}
}
