using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class AccelerometerAxis : MonoBehaviour
{
	private CrossPlatformInputManager.VirtualAxis valueAxis;  // Reference to the virtual axis in the cross platform input
	public string axisName = "Horizontal";
	public float gyroTiltMultiplier = 2;


	void Start ( ) {
	}

	/// <summary>
	/// The axis is shared by name, so a second instance reuses the registered axis instead of
	/// registering it twice.
	/// </summary>
	void OnEnable ( ) {
		// create the axis if it does not exist yet
		if ( !CrossPlatformInputManager.AxisExists(axisName) ) {
			// set up the axis
			valueAxis = new CrossPlatformInputManager.VirtualAxis(axisName);
			CrossPlatformInputManager.RegisterVirtualAxis(valueAxis);
		} else {
			valueAxis = CrossPlatformInputManager.VirtualAxisReference(axisName);
		}
	}

	void Update ( ) {
		// Sideways tilt is roughly -1..1 and is scaled by the multiplier, so a multiplier of 2
		// gives -2..2.
		valueAxis.Update(Input.acceleration.x * gyroTiltMultiplier);
	}
}
