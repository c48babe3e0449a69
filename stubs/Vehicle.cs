// Stand-in for the vehicle asset's scripts (no physics): the car's controller and its follow camera.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public float speed;
	public void ResetValues() { speed = 0; }
}

public class VehicleCamera : MonoBehaviour { }
