using UnityEngine;

[System.Serializable]
public class controllerFan : MonoBehaviour {
	public float spinRate = 5;
	public float swayMax = 5;
	public float swayRate = 15;
	private float swayAt = 0;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		
		float f = 0;
		// spinRate is degrees per 1/60 s, so 5 gives 300 degrees per second.
		f = spinRate * Time.deltaTime * 60;
		transform.Rotate(0, f, 0);
		
		// swayAt oscillates between -swayMax and swayMax, and the sign of swayRate gives the
		// direction.
		if (swayRate > 0 && swayAt < swayMax) {
			f = swayRate * Time.deltaTime;
			transform.Rotate(f, 0, 0);
			swayAt += f;
			if (swayAt >= swayMax) swayRate = -swayRate;
		}
		
		if (swayRate < 0 && swayAt > -swayMax) {
			f = swayRate * Time.deltaTime;
			transform.Rotate(f, 0, 0);
			swayAt += f;
			if (swayAt <= -swayMax) swayRate = Mathf.Abs(swayRate);
		}
		
		// Without power, spin slows by 1 per second down to 0.5, and sway by 3 per second down to
		// 1.5, on either half of the sway.
		if (systemPower.hasPower == false) {
			if (spinRate > 0.5f) spinRate -= Time.deltaTime;
			if (swayRate > 1.5f) swayRate -= (Time.deltaTime*3);
			else if (swayRate < -1.5f) swayRate += (Time.deltaTime*3);
		}
	}
}
