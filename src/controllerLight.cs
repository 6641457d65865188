/*
 * Runs one side light, left or right, from systemControls.leftLight or rightLight. A request made
 * with power sets isActivating, and processStatus counts lightDelay seconds before the light turns
 * on. That marks the static leftLightActive or rightLightActive flag. The light then stays on
 * until the control is released, power is lost, or lightActivate seconds pass. The last case also
 * clears the control flag, so it must be pressed again. With defaults the light appears 2.2 s
 * after the press and goes out 3 s later.
 */
using UnityEngine;

[System.Serializable]
public class controllerLight : MonoBehaviour {
	[System.NonSerialized]
	public static bool rightLightActive;
	[System.NonSerialized]
	public static bool leftLightActive;
	public bool isLeftLight = true;
	private bool isActivating;
	private Light myLight;
	public float lightDelay = 2.2F;
	public float lightActivate = 3;
	/// <summary>
	/// Shared timer, used first for the activation delay and then for the on time; every transition
	/// resets it.
	/// </summary>
	private float lightCount;
	
	public bool hasLightAudio;
	public AudioClip lightsPowerup;
	public AudioClip lightsShutdown;
	public bool hasLightFlicker;
	public float flickerCeil = 5;
	public float flickerFloor = 0.5F;
	/// <summary>
	/// False only during the first Update, so lights that start or stop in that frame make no
	/// sound.
	/// </summary>
	private bool startup;
	
	public virtual void Start () {
		myLight = (Light)GetComponent(typeof(Light));
		if (hasLightAudio == true) audio.clip = lightsPowerup;
		rightLightActive = false;
		leftLightActive = false;
		lightCount = 0;
		
	}
	
	public virtual void Update () {

		// Only a dark, idle light can start activating, and only with power.
		if (myLight.enabled == false && isActivating == false)
		{
			if (isLeftLight == true)
			{
				if (systemControls.leftLight == true) {
					if (systemPower.hasPower == true) {
						if (hasLightAudio == true && startup == true) {
							audio.clip = lightsPowerup;
							audio.Play();
						}
						isActivating = true;
					}
				}
			}
			else
			{
				if (systemControls.rightLight == true) {
					if (systemPower.hasPower == true) {
						if (hasLightAudio == true && startup == true) {
							audio.clip = lightsPowerup;
							audio.Play();
						}
						isActivating = true;
					}
				}
			}
		}
		else
		{
			// A light that is still activating is not turned off here.
			if (myLight.enabled == true && isActivating == false)
			{
				if(isLeftLight == true)
				{
					if (systemControls.leftLight == false || systemPower.hasPower == false)
					{
						if (hasLightAudio == true && startup == true) {
							audio.clip = lightsShutdown;
							audio.Play();
						}
						myLight.enabled = false;
						lightCount = 0;
						leftLightActive = false;				
					}
				}
				else
				{
					if (systemControls.rightLight == false || systemPower.hasPower == false)
					{
						if (hasLightAudio == true && startup == true) {
							audio.clip = lightsShutdown;
							audio.Play();
						}
						myLight.enabled = false;
						lightCount = 0;
						rightLightActive = false;				
					}	
				}
			}
		}
		
		// Without power, processStatus does not run, so a pending activation waits with
		// isActivating still set until power returns.
		if (systemPower.hasPower == true) {
			processStatus();
		} else {
			if (hasLightAudio == true) {
				if (audio.isPlaying == true) audio.Stop();
			}
		}
		
		startup = true;	
		
	}
	
	public virtual void processStatus () {

		if (systemPower.hasPower == false) return;
		
		// A timeout shutdown ignores startup and always plays its sound when audio is enabled.
		if (isActivating == true && myLight.enabled == false)
		{
			lightCount += Time.deltaTime;
			if (lightCount >= lightDelay) {
				lightCount = 0;
				isActivating = false;			
				myLight.enabled = true;
				if(isLeftLight == true) leftLightActive = true;
				else rightLightActive = true;
			}
		}
		else
		{
			if (isActivating == false && myLight.enabled == true) {
				lightCount += Time.deltaTime;
				
				if (hasLightFlicker == true) {
					float lightVar = 0;
					// Flicker sets a new random intensity each frame while the light is on.
					lightVar = Random.Range(flickerFloor, flickerCeil);
					myLight.intensity = lightVar;
				}
				
				if (lightCount >= lightActivate) {
					lightCount = 0;
					if (hasLightAudio == true) {
						audio.clip = lightsShutdown;
						audio.Play();
					}
					myLight.enabled = false;	
					if(isLeftLight == true)
					{
						// Clearing the control flag stops the light from going through the delay
						// again until the control is pressed again.
						if (systemControls.leftLight == true) {
							systemControls.leftLight = false;
							leftLightActive = false;						
						}
					}
					else
					{
						if (systemControls.rightLight == true) {
							systemControls.rightLight = false;
							rightLightActive = false;						
						}				
					}
				}
			}
		}
		
	}
}
