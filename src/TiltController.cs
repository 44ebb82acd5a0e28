/*
 * Tilt steering: it calibrates to how the device is held at Start, then on each FixedUpdate writes
 * the calibrated accelerometer's sideways component, scaled by m_TurnSpeed, to the "Horizontal"
 * axis.
 */
using UnityEngine;

public class TiltController : MonoBehaviour
{
	[Range(1, 5), SerializeField]
	private float m_TurnSpeed;

	private Matrix4x4 baseMatrix = Matrix4x4.identity;

	public Vector3 AdjustedAccelerometer
	{
		get
		{
			return baseMatrix.MultiplyVector(Input.acceleration);
		}
	}

	public void Calibrate()
	{
		// Inverting the rotation from (0,0,-1) to the current reading maps that reading back onto
		// the -z axis, so the pose held at calibration gives 0 sideways tilt.
		Quaternion rotate = Quaternion.FromToRotation(new Vector3(0, 0, -1), Input.acceleration);
		Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, rotate, Vector3.one);
		baseMatrix = m.inverse;
	}

	private void Start()
	{
		Calibrate();
	}

	private void FixedUpdate()
	{
		CustomInput.SetAxis("Horizontal", AdjustedAccelerometer.x * m_TurnSpeed);
	}
}
