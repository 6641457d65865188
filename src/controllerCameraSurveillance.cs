/*
 * Drives one surveillance camera. Its Camera and Light come on only while
 * controllerSurveillance.cameraActive equals cameraNumber, and while it is shown the camera sweeps
 * its yaw back and forth. Each frame, Update then applies the light overrides: killLightFor keeps
 * the light off, enableLightAlways keeps it on when hidden, and enableLightNever is applied last
 * and wins over both.
 */
using UnityEngine;

[System.Serializable]
public class controllerCameraSurveillance : MonoBehaviour {
	public int cameraNumber;
	public string cameraTitle = string.Empty;
	public bool enableLightAlways;
	public bool enableLightNever;
	public float rotAmountFloor;
	public float rotAmountCeil;
	/// <summary>
	/// Sweep angle in degrees, moved by processMovement between rotAmountFloor and rotAmountCeil;
	/// when both limits are zero the camera does not sweep.
	/// </summary>
	public float rotCurrent;
	public float revDelay;
	private float revDelayCount;
	private bool rotIncrease = true;
	public float rotRate = 1;
	public float killLightFor;
	
	private Light myLight;	
	
	public virtual void Start () {
		myLight = (Light)GetComponent(typeof(Light));
		camera.enabled = false;
		if (enableLightAlways == false) myLight.enabled = false;
	}
	
	public virtual void Update () {
		
		// processMovement runs only while this camera is shown, so a hidden camera keeps its angle
		// and resumes from there.
		if (controllerSurveillance.cameraActive == cameraNumber)
		{
			processMovement();
			if (camera.enabled == false) {
				camera.enabled = true;
				if (enableLightAlways == false && killLightFor <= 0 && enableLightNever == false) myLight.enabled = true;
			}
		}
		else
		{
			if (camera.enabled == true) {
				camera.enabled = false;
				if (enableLightAlways == false) myLight.enabled = false;
			}
		}
		
		if (killLightFor > 0)
		{
			killLightFor -= Time.deltaTime;
			if (myLight.enabled == true) myLight.enabled = false;
		}
		else
		{
			if (myLight.enabled != true)
			{
				if (camera.enabled == true || enableLightAlways == true) {
					if (enableLightNever == false) myLight.enabled = true;
				}
			}
		}
		
		if (enableLightNever == true && myLight.enabled == true) myLight.enabled = false;
		
	}
	
	public virtual void processMovement () {
		float rotVal = 0;

		if (rotAmountFloor != 0 || rotAmountCeil != 0) {		
			if (rotIncrease == true)
			{
				// The limit is checked before the step, so the sweep can pass it by one frame.
				// Example: rotRate 10, ceil 45, rotCurrent 0 reaches the limit after about 4.5 s,
				// then waits revDelay seconds before reversing.
				if (rotCurrent < rotAmountCeil)
				{
					rotVal = rotRate * Time.deltaTime;
					transform.Rotate(0, rotVal, 0);
					rotCurrent += rotVal;
				}
				else
				{
					if (revDelayCount >= revDelay)
					{
						rotIncrease = false;
						revDelayCount = 0;
					}
					else
					{
						revDelayCount += Time.deltaTime;
					}
					
				}
			}
			else
			{
				if (rotCurrent > rotAmountFloor)
				{
					rotVal = rotRate * Time.deltaTime;
					transform.Rotate(0, -rotVal, 0);
					rotCurrent -= rotVal;
				}	
				else
				{
					if (revDelayCount >= revDelay)
					{
						rotIncrease = true;
						revDelayCount = 0;
					}
					else
					{
						revDelayCount += Time.deltaTime;
					}
				}
			}
		}
	}
	
}
