/*
 * Runs a scare sequence. initKill parents the object to the VR or stereo camera at a set offset
 * and turns it toward the camera. It then starts the animation, light and audio, and sets
 * animKilling. On every frame after that, animKill swings the head and jaw back and forth at
 * random rates, and animUpscale can move the object along local Z. devTime calls initKill by
 * itself after devTimedown seconds, and setting animKilling from outside makes Update call
 * initKill on the next frame.
 */
using UnityEngine;

[System.Serializable]
public class controllerAnimatronic : MonoBehaviour
{
	public GameObject objectToAttach;
	public GameObject objectJaw;
	public GameObject objectHead;
	public GameObject objectLight;
	
	private Light compLight;
	
	public float beginAtX;
	public float beginAtY;
	public float beginAtZ;
	public float fixRotate = 47.0f;
	public float headLimit = 5.0f;
	private float headRot;
	private int headDir = 1;
	public float headRateLow = 120;
	public float headRateHi = 180;
	public float jawLimit = 5.0f;
	private float jawRot;
	private int jawDir = 1;
	public float jawRateLow = 180;
	public float jawRateHi = 220;
	public float zValLo = 1.9f;
	public float zValHi = 4.0f;
	public float scaleRate = 2.0f;
	private float scaleRatio = 1;
	public float devTimedown = 3;
	
	public bool devTime = false;
	
	public bool animKilling = false;
	
	public bool doAnimKilling = true;
	public bool doAnimProgramKilling = true;
	public bool doAnimAudio = true;
	public bool doPositional = true;
	public bool doScaling = false;
	
	public float animProgramSpeed = 1.0f;
	
	private bool animInit;
	private bool scaleEnd;
	
	public GameObject uniturdExcrement;
	
    // Use this for initialization
    void Start ()
    {
        compLight = (Light)objectLight.GetComponent(typeof(Light));
		animInit = false;
		
		scaleRatio = zValHi;
		scaleEnd = false;
		
		if(doAnimProgramKilling) animation[animation.clip.name].speed = animProgramSpeed;
    }
    
    // Update is called once per frame
    void Update ()
	{
		if(devTime){
			if(devTimedown < 0){
				initKill();
				// The large value keeps the countdown from firing again for a long time.
				devTimedown = 99999;
			}else{
				devTimedown -= Time.deltaTime;
			}
		}
		
		if(animKilling){
			if(!animInit) initKill();
			if(doAnimKilling) animKill();
			if(doScaling && !scaleEnd) animUpscale();
		}
    }
    
    public void animUpscale(){
    	float decVal = scaleRate * Time.deltaTime;
    	scaleRatio -= decVal;
    	// scaleRatio only counts the travel from zValHi; with the defaults, 4.0 down to 1.9 at 2
    	// per second moves z by about 2.1 over about 1.05 seconds before scaleEnd stops it.
    	if(scaleRatio <= zValLo){ 
    		scaleRatio = zValLo;
    		scaleEnd = true;
    	}
    	float setVal = transform.localPosition.z - decVal;
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, setVal);
    }
    
    public void animKill(){
    	float doVal = 0;
    	doVal = Random.Range(headRateLow, headRateHi);
    	doVal = Time.deltaTime * doVal;
    	//head
		if(headDir == 1){
			objectHead.transform.Rotate(0, doVal, 0);
			headRot += doVal;
			// headRot starts at 0, so the head first turns up to headLimit and then swings between
			// -headLimit and +headLimit; a single frame's step can overshoot the limit.
			if(headRot >= headLimit) headDir = 0;
		}else{
			objectHead.transform.Rotate(0, -doVal, 0);
			headRot -= doVal;
			if(headRot <= -headLimit) headDir = 1;
		}
    	//jaw
    	doVal = Random.Range(jawRateLow, jawRateHi);
		doVal = Time.deltaTime * doVal;
		if(jawDir == 1){
			objectJaw.transform.Rotate(0, 0, -doVal);
			jawRot += doVal;
			if(jawRot >= jawLimit) jawDir = 0;
		}else{
			objectJaw.transform.Rotate(0, 0, doVal);
			jawRot -= doVal;
			// The jaw swings only between 0 and jawLimit: it opens by negative Z rotation and
			// closes back to where it started.
			if(jawRot <= 0) jawDir = 1;
		}
    }
    
    //calling this function; kills everything godddayum
    public void initKill(){
    
    	//detect VR or not and which camera to use
    	if(systemGame._isVirtualReality){ objectToAttach = GameObject.Find("CenterEyeAnchor"); }
    	else{ objectToAttach = GameObject.Find("_stereoCamera"); }
    	
    	if(doPositional){
	    	//attach to the camera
	    	transform.parent = objectToAttach.transform;
			transform.localPosition = new Vector3(beginAtX,beginAtY,beginAtZ);
			
			// With a nonzero fixRotate, this object (or uniturdExcrement if set) looks at the
			// camera and then tilts by fixRotate on X; with zero, only uniturdExcrement is turned.
			if(fixRotate != 0){
				if(uniturdExcrement == null){
					transform.LookAt(objectToAttach.transform); 
					transform.Rotate(fixRotate, 0, 0);
				}else{
					uniturdExcrement.transform.LookAt(objectToAttach.transform);
					uniturdExcrement.transform.Rotate(fixRotate, 0, 0);
				}
			}else if(uniturdExcrement != null) uniturdExcrement.transform.LookAt(objectToAttach.transform); 
    	}
    
    	//start animation
    	if(doAnimProgramKilling) animation.Play();
		compLight.enabled = true;
		if(doAnimAudio) audio.Play();
		
		animKilling = true;
		// animInit stops Update from calling initKill again while animKilling stays true.
		animInit = true;
    }
    
    public void playAudio(){
    	audio.Play();
    }
}
