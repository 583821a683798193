/*
 * Rocks the object about z by 0.3 degrees per frame unless the game is paused. It turns back above
 * 13 degrees or below -5, and spawns a buoyWave at each turn.
 */
using UnityEngine;

public class BuoyControl : MonoBehaviour
{
	private float moveValue;
	private float addValue = 0.3f;
	private float initialValue = -0.5f;
	public GameObject buoyWave;
	private GameObject instantiatedBuoyWave;
	/// <summary>
	/// These flags make each turn fire once, so only one wave is spawned per swing end.
	/// </summary>
	private bool check1 = true;
	private bool check2 = true;
	// Use this for initialization
	void Start()
	{
		moveValue = initialValue;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(GameInfo.gameState != GameInfo.GameStates.pause)
		{
			// The angle is applied before it is advanced, so the object shows the previous frame's
			// value.
			transform.localEulerAngles = new Vector3(0, 0, moveValue);
			moveValue = moveValue + addValue;
			if(moveValue > 13f && check1)
			{
				check1 = false;
				check2 = true;
				addValue = -0.3f;
				Instantiate(buoyWave);
			}
			if(moveValue < -5f && check2)
			{
				check1 = true;
				check2 = false;
				addValue = 0.3f;
				Instantiate(buoyWave);
			}
		}
	}
}
