/*
 * Orbits this object around target by mouse motion in LateUpdate and keeps the pitch inside the
 * limits, while the scroll wheel changes the orbit distance.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbitZoom : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	private float x;
	private float y;

	// Use this for initialization
	void Start ()
	{
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		if(rigidbody) rigidbody.freezeRotation = true;
	}

	void LateUpdate ()
	{
		if(target){
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
			y = ClampAngle(y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			Vector3 position = rotation * new Vector3(0, 0, -distance) + target.position;
			// The position was already computed with the old distance, so a scroll change shows
			// one frame later; the 1.5 to 5 clamp also cuts the default of 10 to 5 after the first
			// frame.
			distance += Input.GetAxis("Mouse ScrollWheel");
			distance = Mathf.Clamp(distance, 1.5f, 5.0f);
			transform.rotation = rotation;
			transform.position = position;
		}
	}

	/// <summary>
	/// Wraps only one turn, so 370 becomes 10 before being clamped into the pitch range.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max){
		if(angle < -360) angle += 360;
		if(angle > 360) angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
