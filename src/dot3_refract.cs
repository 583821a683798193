using UnityEngine;

public class dot3_refract : MonoBehaviour {
	public Material water;
	public float offsetSpeed = .015f;
	
	// Use this for initialization
	void Start () {
		renderer.material = water;
	}
	
	// Update is called once per frame
	void Update () {
		// Repeat keeps the offset within 0..1, e.g. after 100 seconds at 0.015 it is 0.5.
		float shift = Mathf.Repeat(Time.time*offsetSpeed, 1f);
		water.SetTextureOffset("_MainTex", new Vector2(-shift, shift));
	}
}
