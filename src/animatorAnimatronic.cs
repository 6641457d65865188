/*
 * Starts the object's animation at a set speed, either at once or after a countdown, and can
 * replay it every delayReplay seconds. It also plays an AudioSource on another object, picking
 * between two clips and varying the pitch.
 */
using UnityEngine;

[System.Serializable]
public class animatorAnimatronic : MonoBehaviour
{
	public float animSpeed = 0.4f;
	public float delayAnim = 0.0f;
	public float delayReplay = 0.0f;
	private float delayRecount;
	
	public GameObject audioObject;
	private AudioSource audioComp;
	public bool audioOnly = true;
	public bool audioVaryPitch = true;
	
	public AudioClip origClip;
	public AudioClip stepClip;
	public bool hasSteps;
	public bool playOrig;

	// Use this for initialization
	void Start ()
	{
		if(!audioOnly){
			if(delayAnim==0){
				animation[animation.clip.name].speed = animSpeed;
				animation.Play();
			}else{
				// A speed of zero holds the clip until the countdown in Update sets the real
				// speed.
				animation[animation.clip.name].speed = 0.0f;
			}
		}
		audioComp = (AudioSource)audioObject.GetComponent(typeof(AudioSource));
		if(hasSteps){ playOrig=false; audioComp.clip=stepClip; }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!audioOnly){
			if(delayAnim >= 0.0f){
				delayAnim -= Time.deltaTime;
				if(delayAnim < 0.0f){
					animation[animation.clip.name].speed = animSpeed;
					animation.Play();
				}
			}
			if(delayReplay > 0.0f){
				if(delayRecount >= delayReplay){
					animation.Play();
					delayRecount = 0;
				}else{
					delayRecount += Time.deltaTime;
				}
			}
		}
	}
	
	public void setOrigSound(){ audioComp.clip = origClip; playOrig=true; }
	
	public void playSound(){
		// With steps enabled, playOrig picks the clip, and setOrigSound switches every later call
		// to the original clip.
		if(hasSteps){ if(playOrig) audioComp.clip = origClip; else audioComp.clip = stepClip; }
		// Each play gets a pitch between 0.9 and 1.1.
		if(audioVaryPitch) audioComp.pitch=Random.Range(0.9f,1.1f);
		audioComp.Play();
	}
}
