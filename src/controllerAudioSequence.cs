using UnityEngine;

[System.Serializable]
public class controllerAudioSequence : MonoBehaviour
{
	public AudioClip clip01;
	public AudioClip clip02;
	public AudioClip clip03;
	public bool loopClip1 = false;
	public bool loopClip2 = false;
	public bool loopClip3 = false;
	public bool startLoad = false;
	
	
	public float delayStart = 0;
	public float delayStartAlt = 0;
	private float delayStartCount =0;
	
	public bool audioVRDelay = true;
	public float audioVRDelayBlock = 4;
	public float audioVRDelayKill = 12;
	private float rvrdTimer = 0;
	
	private bool started = false;
	private int clipAt = 1;
	
	// Use this for initialization
	void Start ()
	{
		delayStartCount=0;
		rvrdTimer = 0;
		started = false;
		clipAt = 1;
		// Outside the first load, the VR hold is skipped and delayStartAlt is used.
		if(!systemGame.firstLoad){
			//don't use VR's delay because Editor startup is glitched!
			audioVRDelay = false;
			delayStart = delayStartAlt;
		}
	}
	
	public void beginAudio(){
		audio.clip = clip01;
		if(loopClip1) audio.loop = true;
		audio.Play();
		started = true;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(started == false){
			// When startLoad is set and there is no delay, audio begins at once and bypasses the
			// VR hold below.
			if(startLoad && delayStart == 0){ beginAudio(); }
		}
		
		if(started){
			// A looping clip never ends, so the sequence stays on it. A missing clip02 leaves the
			// source stopped, so the next frame moves on to clip03.
			if(audio.loop != true && audio.isPlaying != true){
				clipAt++;
				// Past clip 3 no case matches, so the source stays silent.
				switch(clipAt){
					case(2):
						if(clip02 != null){
							audio.clip = clip02;
							if(loopClip2) audio.loop = true;
							audio.Play();
						}
					break;
					case(3):
						if(clip03 != null){
							audio.clip = clip03;
							if(loopClip3) audio.loop = true;
							audio.Play();
						}
					break;
				}
				
			}
		}else{
		
			bool isGo = true;
		
			//needed to deal with a VR bug
			//prevont audio from starting after intro; for VR!
			if(systemGame._isVirtualReality && audioVRDelay){
				// Even if the hold lifts during this frame, audio starts on the next one.
				isGo = false;
				
				rvrdTimer += Time.deltaTime;
				
				// A key press lifts the hold only after audioVRDelayBlock seconds.
				// audioVRDelayKill lifts it regardless, for example at 4 s and 12 s.
				if(Input.anyKey){ if(rvrdTimer >= audioVRDelayBlock) audioVRDelay = false; }
				
				//if timer exceeded; stop!
				if(rvrdTimer >= audioVRDelayKill) audioVRDelay = false;
			}
		
			//force time delays
			if(isGo){
				if(delayStart == 0){
					beginAudio();
				}else{
					delayStartCount += Time.deltaTime;
					if(delayStartCount >= delayStart) beginAudio();
				}
			}
		}
	}
}
