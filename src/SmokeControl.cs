/*
 * Drifts and grows a smoke puff while fading it out over about 80 frames, then destroys it.
 */
using UnityEngine;
using System.Collections;
public class SmokeControl : MonoBehaviour {
	Vector3 smokeSlider;
	Vector3 smokeScaler;
	public bool moveBack;
	// Use this for initialization
	void Start () {
		smokeSlider = transform.position+new Vector3(3f,2f,0);
		smokeScaler = transform.localScale + new Vector3(0.15f,0.15f,0);
		StartCoroutine(ChangeAlpha());
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame closes deltaTime × 0.2 of the gap to the target. With moveBack the targets
		// are set ahead again every frame, so the puff keeps moving right at about 3 × 0.2 = 0.6
		// units per second.
		transform.position=Vector3.Lerp(transform.position,smokeSlider, Time.deltaTime*0.2f);
		transform.localScale=Vector3.Lerp(transform.localScale,smokeScaler, Time.deltaTime*0.2f);
		if (moveBack) {
			smokeSlider = transform.position+new Vector3(3f,0.5f,0);
			smokeScaler = transform.localScale + new Vector3(0.3f,0.3f,0);
		}
	}

	IEnumerator ChangeAlpha() {
		renderer.material.shader = Shader.Find("Transparent/VertexLit");
		for( float i=1f ; i >= 0.2f; i -= 0.01f) {
			renderer.material.SetColor("_Color",new Color(1f,1f,1f,i));
			yield return true;
		}
		Destroy(gameObject);
	}
}
