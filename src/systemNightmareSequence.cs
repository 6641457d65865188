using System;
using UnityEngine; using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Plays a camera's nightmare cutscene as timed steps 0 to 5, then a final step that starts the
/// kill. It runs once per scene, when the player opens camera nightmareCamNumber.
/// </summary>
[Serializable]
public class systemNightmareSequence : MonoBehaviour 
{
	public int nightmareCamNumber = 13; //the camera that triggers the nightmare sequence when observed
	public string nightmareKiller = String.Empty; //the killer animatronic of the animation
	public GameObject mainRunner; //the run object of the main game
	AudioSource audioTrack1; //the audiosource on the runner object (mainRunner)

	public GameObject sequence00Group; //the first group of objects that appear in the nightmare animation
	public GameObject sequence01Group; //second group
	public GameObject sequence02Group; //third group
	public GameObject sequence03Group; //forth group
	public GameObject sequence04Group; //fifth group
	public GameObject sequence05Group; //sixth group

	public AudioClip seq00Aud; //audio of sequence 0
	public AudioClip seq01Aud; //audio of sequence 1
	public AudioClip seq02Aud; //audio of sequence 2
	public AudioClip seq03Aud; //audio of sequence 3
	public AudioClip seq04Aud; //audio of sequence 4
	public AudioClip seq05Aud; //audio of sequence 5

	public String seq01Clear = String.Empty; //a comma delimited string of object numbers to clear while sequence 1 is running
	public String seq02Clear = String.Empty; //a comma delimited string of object numbers to clear while sequence 2 is running
	public String seq03Clear = String.Empty; //a comma delimited string of object numbers to clear while sequence 3 is running
	public String seq04Clear = String.Empty; //a comma delimited string of object numbers to clear while sequence 4 is running
	public String seq05Clear = String.Empty; //a comma delimited string of object numbers to clear while sequence 5 is running

	public float seq00Duration = 2f; //how many seconds sequence 0 should go on for
	public float seq01Duration = 2f; //how many seconds sequence 1 should go on for
	public float seq02Duration = 2f; //how many seconds sequence 2 should go on for
	public float seq03Duration = 2f; //how many seconds sequence 3 should go on for
	public float seq04Duration = 2f; //how many seconds sequence 4 should go on for
	public float seq05Duration = 2f; //how many seconds sequence 5 should go on for

	public bool hasSpline = false; //do we need to activate spline cameras in this sequence
	public float seq00Speed; //speed at which spline cam 0 should tween
	public float seq01Speed; //speed at which spline cam 1 should tween
	public float seq02Speed; //speed at which spline cam 2 should tween
	public float seq03Speed; //speed at which spline cam 3 should tween
	public float seq04Speed; //speed at which spline cam 4 should tween
	public float seq05Speed; //speed at which spline cam 5 should tween

	private bool sequenceRunning; //internal flag - is the sequence playing?
	private bool sequenceFinished; //internal flag - has the sequence finished playing?
	private float sequenceCounter; //a member variable to keep track of time left in the current sequence
	private int sequenceAt; //a member variable to keep track of the number of the current sequence

	private float seqDuration; //variable used internally to keep track of the duration of the current sequence

	public int totalSequences = 5; //the static number of how many sequence events this Nightmare triggers

	private GameObject camOp, camTr; //internal variable references to the planes for the camera, one actual and one with transparency for the noise
	private bool camFetched; //keep track if one-off references are fetched
	private float camOpNoise; //used to keep track of timing for fading in and out each plane during transition between sequences

	public static int _sequenceNumber; //a static debug variable to share between Nightmare areas

	private GameObject tarCam; //the surveillance camera object of this nightmare
	private SequenceSplineAnimator tarSpline; //the spline animator on that camera

	public string endWithLabel = String.Empty; //optional label for the cam when the sequence has ended

	public bool manualSequence = false; //dev only: the X key starts the sequence without its setup

	// Use this for initialization
	public virtual void Start () 
	{
		sequenceRunning = false;
		sequenceCounter = 0;
		sequenceAt = 0;
		camFetched = false;

		sequenceFinished = false; //ready to go

		toggleRenderers(sequence00Group,false);
		toggleRenderers(sequence01Group,false);
		toggleRenderers(sequence02Group,false);
		toggleRenderers(sequence03Group,false);
		toggleRenderers(sequence04Group,false);
		toggleRenderers(sequence05Group,false);

		_sequenceNumber = 0; //static sequence value for use in other areas

		Component[] tmpAudX = mainRunner.GetComponents(typeof(AudioSource));
		// Takes the seventh AudioSource on the runner, so the order of components on mainRunner
		// matters. With fewer than seven sources this index throws.
		audioTrack1 = (AudioSource)tmpAudX[6];

		if (hasSpline)
		{
			// The camera object is looked up by name, e.g. cam 13 gives "cameraSurv13". It must
			// exist when hasSpline is set, or the next line throws.
			tarCam = GameObject.Find("cameraSurv"+nightmareCamNumber);
			tarSpline = (SequenceSplineAnimator)tarCam.GetComponent(typeof(SequenceSplineAnimator));
		}
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// These planes are found on the first Update rather than in Start, so the lookup runs
		// after every object's Start has finished.
		if(!camFetched)
		{
			camOp = GameObject.Find("cameraSurvPlaneNoiseOpaque");
			camTr = GameObject.Find("cameraSurvPlaneNoiseTrans");
			camFetched = true;
		}

		if(Input.GetKeyDown(KeyCode.X) && manualSequence)
		{
			sequenceRunning = true;
		}

		//another option is that the system requests us to go into a Nightmare, usually when the user keeps an Important camera open for too long
		//it HAS to be in the original main camera group, as it triggers music + cutscenes on the runner + main controller
		if( (controllerSurveillance.cameraActive == nightmareCamNumber) && (!sequenceRunning) && (!sequenceFinished))
		{
			Debug.Log("NSEQ: Cam #"+nightmareCamNumber+" trigerred: begin sequence. Player is considered dead at this point");
			sequenceRunning = true;

			systemGame.lockControls = true;

			audioTrack1.clip = seq00Aud; //swap out and play current clip
			audioTrack1.Play();

			toggleRenderers(sequence00Group,true); //sequence 0 happens when cam is first accessed
			 
			controllerVideoNoise tmpNoise = null;
			tmpNoise = (controllerVideoNoise)(camTr.GetComponent("controllerVideoNoise")); //grab this controller and feed it into our cam too
			tmpNoise.tempAlphaIncrease = 0.3f;


			// The key is built per camera, e.g. "nightmareCamera13".
			PlayerPrefs.SetInt("nightmareCamera"+nightmareCamNumber, 1); //this has to be done during this, as otherwise loading a save will set nightmare off, but we want it on for the cutscene...

			// Keeps the opaque noise plane up for half of step 0, e.g. 1s for the default 2s.
			camOpNoise = seq00Duration/2; //set this so the other camera hides, since this is starting in the nightmare
		}


		if (sequenceRunning) //first wait condition, for waiting till it is time to fire off cutscene
		{
			float tmpMaxVal = 0;

			sequenceCounter += Time.deltaTime; //keep track of how long we've been on this sequence

			//align static value here with non-static
			if(_sequenceNumber==0)
			{
				_sequenceNumber = nightmareCamNumber;
				Debug.Log("NSEQ: Set Static Sequence Number to "+_sequenceNumber);
			}

			// Once sequenceAt passes 5, no case matches and tmpMaxVal stays 0, so the timer check
			// passes on the very next frame.
			switch(sequenceAt) //this part sets up proper values based on the sequence
			{
				case 0:{ tmpMaxVal = seq00Duration; if(hasSpline) tarSpline.speed = seq00Speed; } break;
				case 1:{ tmpMaxVal = seq01Duration; if(hasSpline) tarSpline.speed = seq01Speed; } break;
				case 2:{ tmpMaxVal = seq02Duration; if(hasSpline) tarSpline.speed = seq02Speed; } break;
				case 3:{ tmpMaxVal = seq03Duration; if(hasSpline) tarSpline.speed = seq03Speed; } break;
				case 4:{ tmpMaxVal = seq04Duration; if(hasSpline) tarSpline.speed = seq04Speed; } break;
				case 5:{ tmpMaxVal = seq05Duration; if(hasSpline) tarSpline.speed = seq05Speed; } break;
			}	

			if(sequenceCounter>=tmpMaxVal) //timer out, change to next sequence
			{
				Debug.Log("NSEQ: Seq "+sequenceAt+" over, changing ("+tmpMaxVal+"s , "+totalSequences+" total)");

				// With totalSequences = 5, sequenceAt steps 1..6. Steps 1-5 show groups, and step
				// 6 ends the cutscene and starts the kill.
				if(sequenceAt<(totalSequences+1))
				{
					sequenceAt+=1;
					StartCoroutine(processSequence(sequenceAt)); //tell the sequence processor to change next
					sequenceCounter = 0;

					//if this is the last sequence, loop off
					if(sequenceAt==(totalSequences+1))
					{
						Debug.Log("NSEQ: Final sequence! Exit routine!");
						sequenceRunning=false;
						sequenceFinished=true;
					}
				}
			}
		}


		// Counts down the opaque plane after each step change and hides it when the countdown
		// reaches zero.
		if(camOpNoise > 0) //a seq change has occured, which means some writing from the other camera plane needs to go off and the new one fades in, which is controlled by timer until ready to go
		{
			camOpNoise -= Time.deltaTime;
			
			if(camOpNoise <= 0)
			{
				camOpNoise = 0;
				camOp.renderer.enabled = false;
			}
			else if(!camOp.renderer.enabled)
				camOp.renderer.enabled = true;
		}
	}

	/// <summary>
	/// Coroutine. Step 6 yields 0.1s before the kill; the other steps run to the end in the same
	/// frame.
	/// </summary>
	public virtual IEnumerator processSequence(int seqno) 
	{
		GameObject tmpGO = null;
		string tmpClear = String.Empty;
		Debug.Log("NSEQ: Nightmare "+nightmareCamNumber+" routine go to sequence "+seqno);

		switch(seqno) //this part picks up proper values based on the sequence
		{
			case 1:{ tmpGO = sequence01Group; tmpClear = seq01Clear; seqDuration = seq01Duration; audioTrack1.clip = seq01Aud; audioTrack1.Play(); } break;
			case 2:{ tmpGO = sequence02Group; tmpClear = seq02Clear; seqDuration = seq02Duration; audioTrack1.clip = seq02Aud; audioTrack1.Play(); } break;
			case 3:{ tmpGO = sequence03Group; tmpClear = seq03Clear; seqDuration = seq03Duration; audioTrack1.clip = seq03Aud; audioTrack1.Play(); } break;
			case 4:{ tmpGO = sequence04Group; tmpClear = seq04Clear; seqDuration = seq04Duration; audioTrack1.clip = seq04Aud; audioTrack1.Play(); } break;
			case 5:{ tmpGO = sequence05Group; tmpClear = seq05Clear; seqDuration = seq05Duration; audioTrack1.clip = seq05Aud; audioTrack1.Play(); } break;
			case 6://a 6th usage of this method allows for ending without an animatronic
				{
					// The label change must come before toggleKill, so the wait sits inside this
					// branch only.
					if(!String.IsNullOrEmpty(endWithLabel)) //if the string is filled, we use it to change the label of the cam when it has ended
					{
						controllerSurveillance.customTitle = endWithLabel;
						yield return new WaitForSeconds(0.1f); //wait a little bit to allow label to change before this triggers a cutscene with stuff zooming around onscreen
					}

					toggleKill(nightmareKiller);
				} break;
			
		}

		// The step 6 fallback of 4 gives the noise fade below 4/4 = 1s.
		if(seqno<=5) 
			toggleRenderers(tmpGO,true);
		else //when not turning anything on, this sequence went too late, set a default value so it doesnt 0 out the other numbers
			seqDuration = 4;
	
		//parse out the clear values and disable groups where relevant
		if(tmpClear!=String.Empty)
		{
			string[] tmpArrX;
			// Splits on commas only. Tokens are not trimmed, so "00, 01" clears group 00 but
			// ignores " 01".
			tmpArrX = tmpClear.Split(',');
			foreach(string clearNumber in tmpArrX)
			{				
				Debug.Log ("NSEQ: Clear sequence "+clearNumber);
				// Only "00" to "04" are recognised. Other tokens, including "05", clear nothing.
				switch(clearNumber)
				{
					case "00":{ toggleRenderers(sequence00Group,false); } break;
					case "01":{ toggleRenderers(sequence01Group,false); } break;
					case "02":{ toggleRenderers(sequence02Group,false); } break;
					case "03":{ toggleRenderers(sequence03Group,false); } break;
					case "04":{ toggleRenderers(sequence04Group,false); } break;
				}
			}
		}


		controllerVideoNoise tmpNoise = null;
		tmpNoise = (controllerVideoNoise)(camTr.GetComponent("controllerVideoNoise")); //grab this controller and feed it into our cam too
		tmpNoise.tempAlphaIncrease = 0.3f;

		camOp.renderer.enabled = true; //turn this off when the time comes
		// The noise plane shows for a quarter of the step, e.g. 0.5s for a 2s step.
		camOpNoise = seqDuration/4; //set this so the other camera hides, since this is starting in the nightmare
	}


	/// <summary>
	/// Any name but "Golden" must match a scene object named "anim"+name+"Kill", with "VR" appended
	/// in VR mode. A missing object throws on the next line.
	/// </summary>
	public virtual void toggleKill(String animName) //make this nightmare's killer animatronic ready to go
	{
		if(animName!="Golden")
		{
			String tmpVRMode = String.Empty;
			GameObject tmpAnimObj = null;
			controllerAnimatronic tmpAnimControl = null;

			if (systemGame._isVirtualReality) tmpVRMode="VR";
	
			Debug.Log("NSEQ: Force "+animName+" to kill!");
			tmpAnimObj = GameObject.Find("anim"+animName+"Kill"+tmpVRMode);
			tmpAnimControl = (controllerAnimatronic)tmpAnimObj.GetComponent(typeof(controllerAnimatronic));
			tmpAnimControl.animKilling=true; //force it to go into kill mode.

			toggleRenderers(tmpAnimObj,true);

			// State 2 also freezes power drain in systemPower.
			systemGame.gameState = 2; //die ASAP dont allow continue or anything
		}
		else //the Golden animatronic needs a special case because his object is not sound reactive and is in different places with no objects or anything.
		{
			systemNightmare.immediateKill = true;
		}
	}

	/// <summary>
	/// Throws if obj is null. GetComponentsInChildren includes obj itself but skips inactive
	/// children.
	/// </summary>
	public virtual void toggleRenderers(GameObject obj,bool tog) //recursively enable/disable renderers for an object
	{
		Renderer[] tmpRen = null;
		tmpRen = obj.GetComponentsInChildren<Renderer>();

		foreach (Renderer tmpX in tmpRen)
		{
			tmpX.enabled = tog;
		}

		toggleLights(obj,tog);
	}

	public virtual void toggleLights(GameObject obj, bool tog) //recursively enable/disable lights for an object
	{
		Light[] tmpRen = null;
		tmpRen = obj.GetComponentsInChildren<Light>();

		foreach (Light tmpX in tmpRen)
		{
			tmpX.enabled = tog;
		}
	}
}
