// Stand-ins for the outside vehicle-physics asset's classes that the scripts call: its settings,
// its chase camera and its car controller. Only the members that src/ and the example use.
using UnityEngine;

/// <summary>One settings object for the whole run.</summary>
public class RCC_Settings {

	public static RCC_Settings Instance = new RCC_Settings ();

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

/// <summary>The chase camera: how far behind and how high it follows.</summary>
public class RCC_Camera : MonoBehaviour {

	public float TPSDistance;
	public float TPSHeight;
}

/// <summary>The car controller, switched on for the driven car and off for the others.</summary>
public class RCC_CarControllerV3 : MonoBehaviour {
}
