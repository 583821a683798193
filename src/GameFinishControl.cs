/*
 * Unloads unused assets when it starts, then spawns the rank list prefab.
 */
using UnityEngine;

public class GameFinishControl : MonoBehaviour {
	
	
	public 	GameObject rankList;
	
	public GameObject enterName;
	
	// Use this for initialization
	void Start () {
	
		Resources.UnloadUnusedAssets();
		Instantiate(rankList);
	}

	
}
