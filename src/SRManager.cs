/*
 * Each GUI pass scales GUI.matrix by the screen size over 480×320, so GUI coordinates written for
 * 480×320 fill the screen.
 */
using UnityEngine;

public class SRManager : MonoBehaviour {

	private float _defaultWidth = 480f;
	private float _defaultHeight = 320f;

	private void OnGUI() {
		float _rateX = Screen.width/_defaultWidth;
		float _rateY = Screen.height/_defaultHeight;
		Debug.Log("1: "+GUI.matrix);
		GUI.matrix = Matrix4x4.TRS(new Vector3(0,0,0), Quaternion.identity, new Vector3(_rateX,_rateY,1));
		Debug.Log("2: "+GUI.matrix);
	}
}
