/*
 * Acts while systemPower.hasPower is false. A normal light fades out and disables itself, and can
 * play a shutdown clip. A reverse light switches on and brightens up to reverseLightCap.
 */
using UnityEngine;

[System.Serializable]
public class controllerBaseLight : MonoBehaviour
{
	private bool isActivating = false;
	private Light myLight;
	
	//allow for normal or reverse
	public bool reverseLight = false;
	public float reverseLightCap = 8.0f;
	
	public bool hasLightAudio = false;
	public AudioClip lightsPower;
	public AudioClip lightsShutdown;
	
	public float incRate = 1;
	private bool startup = false;
	private bool shutdown = false;
	
	// Use this for initialization
	void Start () 
	{
		myLight = (Light)this.GetComponent(typeof(Light));
		if(hasLightAudio){
			audio.clip = lightsPower;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(systemPower.hasPower == false){
			if(reverseLight == false){
		    	if(hasLightAudio){
			    	// startup is only set at the end of the first Update, so the shutdown clip
			    	// cannot play on that first frame, and shutdown limits it to one play.
			    	if(startup == true && shutdown == false){
			    		audio.clip = lightsShutdown;
			    		audio.loop = false;
			    		audio.Play();
			    		shutdown = true;
			    	}
		    	}
				if(myLight.intensity > 0){
					myLight.intensity = myLight.intensity - Time.deltaTime * incRate;
				}else{
					if(myLight.enabled == true) myLight.enabled = false;
				}
			}else{
				//reverse light
				if(myLight.intensity > 0){
					if(myLight.intensity < reverseLightCap){
						myLight.intensity = myLight.intensity + Time.deltaTime * incRate;
					}
				}else{
					if(myLight.enabled == false) myLight.enabled = true;
					// Starting from 0.01 lets the brightening branch above take over on the next
					// frame.
					myLight.intensity = 0.01f;
				}
			}
		}
		startup = true;
	}
}
