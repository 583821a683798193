/*
 * While not paused, tilts the ice one degree per frame: F turns it positive and A negative, within
 * about ±11 degrees. When the seal is within x ±2.4, it also sets SealControl.sealRotation. Foam
 * is spawned on the first frame of each new tilt direction. OnEnable resets the tilt and the foam
 * flags.
 */
using UnityEngine;

public class IceControl : MonoBehaviour
{
	public GameObject seal;
	public GameObject foam;
	public GameObject foamLeft;
	public GameObject foamRight;
	public int val;
	public bool leftKeyForm = true;
	public bool rightKeyForm = true;
	public static bool canChangeDirection = false;
	
	void Start() 
	{
		// Needs "Seal(Clone)" to exist when Start runs.
		seal = GameObject.Find("Seal(Clone)");
	}
	
	void OnEnable()
	{
		val = 0;
		transform.localEulerAngles = Vector3.zero;
		leftKeyForm = true;
		rightKeyForm = true;
	}
	
	void Update()
	{
		if( !GameInfo.isPause )
		{
			if( Input.GetKey(KeyCode.F) )
			{
				if(seal.transform.position.x >= -2.4f)
				{
					if(seal.transform.position.x <= 2.4f)
					{
						SealControl.sealRotation = 2;
					}
				}
				
				// val is the rounded euler z in 0..360, so negative tilts read as 349 and up. The
				// check comes before rotating, so from val 10 one more step reaches 11 and then
				// stops; A likewise stops at 349, which is -11.
				if((val >= 0 && val <= 10) || (val >= 349 && val <= 360) )
				{
					transform.RotateAround(transform.position, Vector3.forward, 1);
					val = Mathf.RoundToInt(transform.localEulerAngles.z);
					// Pressing F re-arms the left foam, so switching direction spawns foam once
					// per switch.
					leftKeyForm = true;
					if(rightKeyForm)
					{
						rightKeyForm = false;
						GameObject fooms = Instantiate(foam) as GameObject;
						Instantiate(foamRight);
						// Only the general foam is destroyed after one second; the side foam
						// instance is not kept here.
						Destroy(fooms, 1f);
					}
				}
			}
			else if( Input.GetKey(KeyCode.A) )
			{
				if(seal.transform.position.x >= -2.4f)
				{
					if(seal.transform.position.x <= 2.4f)
					{
						SealControl.sealRotation = 1;
					}
				}
				
				if(( val >= 0 && val <= 12) || ( val >= 350 && val <= 360) )
				{
					transform.RotateAround(transform.position, Vector3.forward, -1);
					val = Mathf.RoundToInt(transform.localEulerAngles.z);
					rightKeyForm = true;
					if(leftKeyForm)
					{
						leftKeyForm = false;
						GameObject fooms = Instantiate(foam) as GameObject;
						Instantiate(foamLeft);
						Destroy(fooms, 1f);
					}
				}
			}
		}
	}
}
