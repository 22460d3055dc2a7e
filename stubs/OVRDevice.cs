// A stand-in for the Oculus Rift integration's device, not the device: there is no head tracker here.
using UnityEngine;

public static class OVRDevice {
	public static void ResetOrientation(int sensor) {
		Debug.Log("Head orientation reset");
	}
}
