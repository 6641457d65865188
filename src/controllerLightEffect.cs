/*
 * Flickers a Light's intensity at the lightFlickerRate interval. The light stays off during
 * lightActivateDelay. lightFxStopDelay ends the flicker, and tempIncrease raises both bounds until
 * tempIncreaseFor runs out.
 */
using UnityEngine;

[System.Serializable]
public class controllerLightEffect : MonoBehaviour {
	public bool lightFlicker = true;
	public float lightFlickerFloor = 0;
	public float lightFlickerCeil = 5;
	public float lightFlickerRate = 0.1F;
	private float lightFlickerCounter;
	public float lightActivateDelay;
	public float lightFxStopDelay;
	public bool forceEnable = true;
	public float tempIncrease;
	public float tempIncreaseFor;
	private Light myLight;
	
	public virtual void Start () {
		myLight = (Light)GetComponent(typeof(Light));
	}
	
	public virtual void Update () {
		
		float fVal = 0;
		
		if (tempIncreaseFor > 0) {
			tempIncreaseFor -= Time.deltaTime;
			// Expiry clears the boost too, so it lasts only as long as its timer.
			if (tempIncreaseFor <= 0) {
				tempIncreaseFor = 0;
				tempIncrease = 0;
			}
		}

		if (lightActivateDelay > 0) {
			if (myLight.enabled == true) myLight.enabled = false;
			lightActivateDelay -= Time.deltaTime;	
		} else {
			// forceEnable turns the light back on after the delay, and also whenever another
			// script turns it off.
			if (myLight.enabled == false && forceEnable == true) myLight.enabled = true;	
			if (lightFlicker == true && myLight.enabled == true) {
				lightFlickerCounter += Time.deltaTime;
				if (lightFlickerCounter >= lightFlickerRate) {
					// Example: floor 0, ceil 5, tempIncrease 1 gives Range(100, 600) / 100, an
					// intensity from 1 to 6.
					fVal = Random.Range(((lightFlickerFloor + tempIncrease) * 100), ((lightFlickerCeil + tempIncrease) * 100));
					fVal = fVal / 100;
					myLight.intensity = fVal;
					lightFlickerCounter = 0;
				}
			}
		}
		
		if (lightFxStopDelay > 0) {
			lightFxStopDelay -= Time.deltaTime;
			if (lightFxStopDelay <= 0) {
				lightFxStopDelay = 0;
				// Flicker stops and leaves the last intensity in place.
				lightFlicker = false;
			}
		}
	}
}
