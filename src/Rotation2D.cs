using UnityEngine;

/// <summary>
/// Turns a 2D object toward a point, a step a frame.
/// </summary>
public class Rotation2D {

	/// <summary>
	/// The rotation about axis that turns t from its rotation toward facing target with its x axis,
	/// by a step that grows with speed times the frame's time.
	/// </summary>
	public static Quaternion SmoothLookAt(Transform t, Vector3 target, Vector3 axis, float speed){
		Vector3 relativePos = target - t.position;
		float angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg;
		return Quaternion.Lerp(t.rotation, Quaternion.AngleAxis(angle, axis), speed * Time.deltaTime);
	}
}
