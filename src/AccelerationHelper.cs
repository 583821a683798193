using UnityEngine;

/// <summary>
/// Keeps the accelerometer reading of the frame in which OnUpdate was last called.
/// </summary>
public class AccelerationHelper {

	private static Vector3 acceleration;
	
	public static void OnUpdate()
	{
		acceleration = Input.acceleration;
	}
	
	public static Vector3 Acceleration {
		get { return acceleration; }
	}
}
