using UnityEngine;

/// <summary>
/// Eases the camera sideways after the seal while it is in the sea, and back to its start after.
/// </summary>
public class CameraControl : MonoBehaviour {

	public Transform target;
	public bool moveLeft;
	public bool moveRight;
	public bool moveLeftBack;
	public bool moveRightBack;
	private Vector3 startPosition;
	
	void Start () {
		startPosition = transform.position;
	}
	
	void Update () {
		if(moveLeft || moveRight){
			Vector3 follow = new Vector3(target.position.x, transform.position.y, transform.position.z);
			transform.position = Vector3.Lerp(transform.position, follow, Time.deltaTime * 2f);
		}
		else if(moveLeftBack || moveRightBack){
			transform.position = Vector3.Lerp(transform.position, startPosition, Time.deltaTime * 4f);
			if(Mathf.Abs(transform.position.x - startPosition.x) < 0.05f){
				transform.position = startPosition;
				moveLeftBack = false;
				moveRightBack = false;
			}
		}
	}
}
