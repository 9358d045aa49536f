// Stand-in for the vehicle asset's scripts, which are not on this machine: only the values that the
// game's scripts set and read.
using UnityEngine;

public class VehicleControl : MonoBehaviour {
	public static float steerAmount;
}

public class VehicleCamera : MonoBehaviour {
	public float distance;
	public float height;
	public float Angle;
	public float yRotation;
}
