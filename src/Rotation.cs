using UnityEngine;

/// <summary>
/// HUD spinner: turns steadily about its z axis while enabled; ParkingManager switches it off
/// while the vehicle is parked.
/// </summary>
public class Rotation : MonoBehaviour {

	void Update()
	{
		transform.Rotate(0, 0, 90 * Time.deltaTime);
	}
}
