/*
 * Slides a meter needle along local x to show power draw read from systemPower. Every uRate frames
 * the target x is recomputed from the consumption ratio. Each frame the needle then slews toward
 * that target at slewRate units per second, or snaps to xFloor while unpowered.
 */
using UnityEngine;

public class updateMeterPower : MonoBehaviour 
{
	public float 	alphaFloor = 0.5f;
	private float 	alphaDelta;
	
	public float 	powerCap = 0.3f;
	private float 	lastPower;
	
	public float 	xSway = 0.6f;
	public float 	xFloor = -0.8f;
	private float 	xCur = -0.5f;
	
	public int 		uRate = 30;
	private int 	uCount;

	private float 	powerDraw;
	
	public float 	slewRate = 0.2f;
	
	void Start () 
	{
		lastPower 	= 999;
		alphaDelta 	= 1 - alphaFloor;
		xCur		= transform.localPosition.x;
		// Overrides the previous line, so the target starts at xFloor whatever the placed
		// position.
		xCur	   	= xFloor;
	}
	
	void Update () 
	{
		uCount++;
		
		if (uCount >= uRate)
		{
			uCount = 0;
			
			updatePower();
		}
		
		updateMeter();
	}
	
	void updatePower()
	{
		powerDraw 	= systemPower.consPts / systemPower.consPtsCeil;
		// Example: a draw ratio of 0.5 with the defaults gives -0.8 + 0.6 × 0.5 = -0.5.
		xCur		= xFloor + (xSway * powerDraw);
		
		lastPower	= powerDraw;
	}
	
	void updateMeter()
	{
		//Alpha check
		if (systemPower.hasPower == false)
		if (transform.renderer.material.color.a != 0)	transform.localPosition = new Vector3(xFloor, transform.localPosition.y, transform.localPosition.z);
		
		//Slew check
		if (systemPower.hasPower == true)
		if (transform.localPosition.x != xCur)
		{
			if (transform.localPosition.x > xCur)
			{
				transform.localPosition = new Vector3( (transform.localPosition.x - slewRate * Time.deltaTime), transform.localPosition.y, transform.localPosition.z);
				
				// Clamps so the needle never overshoots the target; at 0.2 per second, moving from
				// -0.8 to -0.5 takes 1.5 s.
				if (transform.localPosition.x <= xCur)
				{
					transform.localPosition = new Vector3( xCur, transform.localPosition.y, transform.localPosition.z);
				}
			}
			if (transform.localPosition.x < xCur)
			{
				transform.localPosition = new Vector3( (transform.localPosition.x + slewRate * Time.deltaTime), transform.localPosition.y, transform.localPosition.z);
				
				if (transform.localPosition.x >= xCur)
				{
					transform.localPosition = new Vector3( xCur, transform.localPosition.y, transform.localPosition.z);
				}
			}
		}
	}
}
