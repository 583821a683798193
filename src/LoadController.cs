/*
 * Turns on the ad view through an Android plugin class. It then destroys objects tagged Back,
 * frees unused assets and loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class LoadController : MonoBehaviour {

	AndroidJavaClass TapJoy;

	void Awake()
	{
		TapJoy = new AndroidJavaClass("com.solremex.cn.TapJoyPluginActivity");
		TapJoy.CallStatic ("SetAdViewEnable",true);
	}

	void Start () {
		StartCoroutine (Loading ());
	}
	
	IEnumerator Loading() {
		GameObject[] backs = GameObject.FindGameObjectsWithTag("Back");
		foreach (GameObject obj in backs){
			Destroy (obj);
		}
		Resources.UnloadUnusedAssets ();
		// The short wait gives the destroys and unload time to run before the scene changes.
		yield return new WaitForSeconds(0.1f);
		
		Application.LoadLevel (1);
	}
}
