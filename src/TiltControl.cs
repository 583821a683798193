/*
 * Each unpaused frame, reads accelerometer tilt, smooths it to a value from -1 to 1 and rotates
 * this object about z. Past a small angle, it sets SealControl.sealRotation while the seal is
 * above height 4.8 and spawns foam once per change of side.
 */
using UnityEngine;

public class TiltControl : MonoBehaviour {

	
	public float iPhoneTILT;
	public float iPhoneTiltClamped;
	public float iPhoneTiltSmoothed;
	public float iPhoneTiltNormalised;
	
	public float iPhoneTiltSmoothing;
	public float TiltLimit = 1.0f;

	public GameObject seal; 
	public GameObject foam;
	public GameObject foamLeft;
	public GameObject foamRight;

	public float jumpValue;
	public bool canJump;
	public static float tiltValue = 13.0f;

	private bool applyFriction1 = true;
	private bool applyFriction2 = true;
	public Vector3 t;

	float TiltLowerLimit = -1.0f;
	
	void Start()
	{
		seal = GameObject.Find("Seal(Clone)");
	}

	void Update() {

		if(!GameInfo.isPause)
		{
			AccelerationHelper.OnUpdate();
			iPhoneTILT = -AccelerationHelper.Acceleration.y ;	


			// Readings within 0.1 of zero count as level, so small jitter is ignored.
			if(iPhoneTILT > 0.0f)
			{
				if( iPhoneTILT > 0.0f && iPhoneTILT <= 0.1f) 
				{
					iPhoneTILT = 0.0f;
				}
			}else {
				if( iPhoneTILT < 0.0f && iPhoneTILT >= -0.1f) 
				{
					iPhoneTILT = 0.0f;
				}
			}

			TiltLowerLimit = -TiltLimit;
			iPhoneTiltClamped = Mathf.Clamp( iPhoneTILT, TiltLowerLimit, TiltLimit);	
			// Each frame the smoothed value eases toward the clamped reading by a fraction set by
			// iPhoneTiltSmoothing.
			iPhoneTiltSmoothed = Mathf.SmoothStep( iPhoneTiltSmoothed, iPhoneTiltClamped, iPhoneTiltSmoothing * Time.fixedDeltaTime );
			iPhoneTiltNormalised = iPhoneTiltSmoothed * ( 1.0f / TiltLimit );
			
			t = transform.localEulerAngles;
			// Maps the normalised value to degrees, so 0.5 becomes 45.
			t.z = iPhoneTiltNormalised * 90;
			
			if(t.z < -0.2f)
			{
				if(seal.transform.position.y > 4.8f)
					SealControl.sealRotation = 1; 
				// The two flags alternate, so foam spawns only when the tilt moves to this side,
				// not on every frame it stays there.
				if(applyFriction1)
				{
					applyFriction1 = false;
					applyFriction2 = true;
					GameObject friction = Instantiate(foam) as GameObject;
					Instantiate(foamLeft);
					Destroy(friction, 1.0f);
				}

			}else if(t.z > 0.2f)
			{
				if(seal.transform.position.y > 4.8f)
					SealControl.sealRotation = 2;
				if(applyFriction2)
				{
					applyFriction2 = false;
					applyFriction1 = true;
					GameObject friction = Instantiate(foam) as GameObject;
					Instantiate(foamRight);
					Destroy(friction, 1.0f);
				}

			}else if(t.z >= -0.5f && t.z <= 0.5f)
			{
				if(seal.transform.position.y > 4.8f)
					SealControl.sealRotation = 0;
			}

			// z is capped at 13.5 degrees either way. If GameInfo.tiltValue were 2, a t.z of 10
			// gives 20, so z is pinned at 13.5.
			float endTiltValue = GameInfo.tiltValue * t.z;

			if(endTiltValue > 13.5f)
				transform.localEulerAngles = new Vector3(0,0,13.5f);
			else if(endTiltValue < -13.5f)
				transform.localEulerAngles = new Vector3(0,0,-13.5f);
			else
				transform.localEulerAngles = GameInfo.tiltValue * t;
		}

	}	
}
