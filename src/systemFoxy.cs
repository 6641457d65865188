/*
 * Drives a creature through five stages: 0 curtain closed, 1 peek, 2 wind-up, 3 run and 4 kill.
 * processStateChange hides every stage object, shows the chosen one and records the stage. Every
 * drawEvery seconds, Update makes a random draw to advance, but only after the current stage has
 * been held long enough. Watching camera 6 lowers or blocks the chance. When the run animation
 * ends at stage 3, a closed left door makes the creature bang and drain power until it retreats to
 * stage 0. An open door starts the kill. animState, killAttempt and killInitiated are static and
 * shared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class systemFoxy : MonoBehaviour {
	[System.NonSerialized]
	public static  int      animState     ;
	[System.NonSerialized]
	public static  bool     killAttempt   ;
	[System.NonSerialized]
	public static  bool     killInitiated ;
	
	public int     stateChangeLikely = 15;
	public float   killDuration = 2;
	private float   killCount      ;
	/// <summary>
	/// Counts the seconds the door has blocked a stage-3 attack. Zero marks the first blocked
	/// frame, which hides the run model and starts the banging sound.
	/// </summary>
	private float   killAttemptCount;
	/// <summary>
	/// Seconds of banging before the creature retreats. resetFoxy sets it back to 6.
	/// </summary>
	private float   killThreshold = 6;
	/// <summary>
	/// Seconds spent in the current stage. processStateChange sets it back to 0.
	/// </summary>
	private float   stateHeldFor ;
	public bool    noMoving ;
	public bool    manualMoving ;
	
	public GameObject  curtainState00;
	public GameObject  curtainState01;
	public GameObject  curtainState02;
	
	public GameObject  foxyStatePeek;
	public GameObject  foxyStateWind;
	public GameObject  foxyStateRun ;
	public GameObject  foxyStateKill;
	public GameObject  foxyStateKillLight;
	
	public float   runAnimSpeed   = 3              ;
	public float   killAnimSpeed  = 2              ; 
	public float   waitToStart    = 30             ;		// in Seconds
	public float   waitEachState  = 12             ;		// in Seconds
	/// <summary>
	/// Power drained per second while the door blocks the creature. It grows by doorDamageInc on
	/// each retreat, and resetFoxy does not restore it, so the default goes 3, then 4, then 5.
	/// </summary>
	public float   doorDamage     = 3              ;
	public float   doorDamageInc  = 1              ;
	public string  conflictAnims  = ""             ;		// stop fox moving if behind this animatronic
	private UnityScript.Lang.Array   conflictAnimList                ;
	private float   countNextDraw                   ;
	public float   drawEvery      = 3              ;
	public AudioClip  audioDoorBang                 ;
	public AudioClip  audioStep                     ;
	public AudioClip  audioDeath                    ;
	
	private Light   killLight                       ;
	public  bool    endGame         = true          ;
	private MyRandom   sysRandom                     ;
	
	/// <summary>
	/// killLight must be fetched before resetFoxy, because resetFoxy disables it.
	/// </summary>
	public virtual void Start ()
	{
		killLight = (Light)foxyStateKillLight.GetComponent(typeof(Light));
		resetFoxy();
		sysRandom = (MyRandom)GetComponent(typeof(MyRandom));
		stateHeldFor = 0;
	}
	
	/// <summary>
	/// Returns to stage 0 and clears all kill progress. The stage-0 coroutine never yields, so the
	/// closed curtain is shown before this call returns.
	/// </summary>
	public virtual void resetFoxy () {
		animState           = 0;
		stateHeldFor        = 0;
		killCount           = 0;
		killAttempt         = false;
		killInitiated       = false;
		killAttemptCount    = 0;
		killThreshold       = 6;
		killLight.enabled   = false;
		// Splits the comma-separated names, dropping empty ones, so an empty list checks no one;
		// each entry must name an existing object with a dataAnimatronic component.
		conflictAnimList    = (UnityScript.Lang.Array)conflictAnims.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
		StartCoroutine(processStateChange(0));
	}
	
	public virtual void Update ()
	{
		// A debug key that advances one stage when manualMoving is set.
		if(Input.GetKeyDown(KeyCode.Alpha7) && manualMoving) StartCoroutine(processStateChange(animState+1));
		
		countNextDraw += Time.deltaTime;
		stateHeldFor  += Time.deltaTime;
		// Both timers run every frame, but draws happen only below stage 3. Later stages are
		// driven by the door logic further down.
		if(countNextDraw > drawEvery && animState < 3) {
			if(systemGame.gameState == 2 || systemNightmare.imKillingHim || systemNightmareSequence._sequenceNumber != 0) {
				Debug.Log("FOXY ABORT! Nightmare is killing or game is over!");
				// Resetting the timer makes the next draw wait another full drawEvery seconds.
				countNextDraw = 0;
				return;
			}
			bool go = false;
			// With the defaults, the first advance comes no sooner than 30 seconds after the
			// reset. Each later advance comes at least 12 seconds after the last, and draws are
			// checked every 3 seconds.
			if( animState == 0 && stateHeldFor >= waitToStart ) {
				go = true;
				Debug.Log("FOXY Reaches Start Threshold, GO!");
			} else if( animState > 0 && stateHeldFor >= waitEachState ) {
				go = true;
				Debug.Log("FOXY Reaches State Threshold, no issues, GO!");
			} else Debug.Log("FOXY On Hold For " + stateHeldFor);
			
			if(go) {
					int state = 0;
					float moveChance = 0;
					
					moveChance = stateChangeLikely;
					// While camera 6 is watching, stages 0 and 1 advance only on a roll of 0, and
					// stage 2 cannot advance at all.
					if(controllerSurveillance.cameraActive == 6) {
						if(animState < 2){
							Debug.Log("FOXY: Ah man that stupid player is staring at me, I feel shy");
							moveChance = 1;
						} else {
							Debug.Log("FOXY: Ah man that stupid player is staring at me, I'm frozen");
							moveChance = 0;
						}
					}
					// A roll below moveChance advances; with stateChangeLikely 15, rolls 0 to 14 succeed.
					// noMoving forces 100 so no roll passes.
					state =  (int)sysRandom.Range(0,100);
					if(noMoving) state = 100;
					Debug.Log("FOXY (" + animState +") Activity Draw (" + state + "/" + moveChance + ") ");
					if(state < moveChance) {
						GameObject go1     = null; 
						dataAnimatronic dat   = null;
						bool noGoGo         = false;
		
						// check if there's any conflicting animatronics in front of the door let's go.
						// if not run state, else, /peek 
						if(animState == 2) {
							// Any single conflicting animatronic that is shown blocks the run.
							foreach (string conflictAnim in conflictAnimList) {
								go1 = GameObject.Find(conflictAnim);
								dat = (dataAnimatronic)go1.GetComponent(typeof(dataAnimatronic));
								if(dat.currentlyShown) {
									Debug.Log("FOXY Coast not clear: " + conflictAnim + " in the way!");
									noGoGo = true;
								} else
									Debug.Log("FOXY: " + conflictAnim + " not in my way!");
							}
						}
						
						if(!noGoGo) {
							controllerCameraSurveillance drawLight = null;
							go1       = GameObject.Find("cameraSurv06");
							drawLight = (controllerCameraSurveillance)go1.GetComponent(typeof(controllerCameraSurveillance));
							drawLight.killLightFor = 2; // larger ghosting
							Debug.Log("FOXY Runs a state change!");
							// Stages 1 to 3 never yield, so animState changes during this frame.
							StartCoroutine(processStateChange(animState+1));
						} else
                                Debug.Log("FOXY state change aborted!");
					}
				}
			// The timer resets after every draw, whether or not the creature was ready to move.
			countNextDraw = 0;
		}
		
		// Stages 3 and 4 stop progressing once the game is over or the nightmare kill is running.
		if(systemGame.gameState == 2 || systemNightmare.imKillingHim) return;

	   if(animState == 3) {
			// The door check waits until the run animation has finished.
			if(!foxyStateRun.animation.isPlaying){
				if(controllerDoor.closeLeftDoor) {
					if(killAttemptCount == 0) {
						toggleRenderers(foxyStateRun,false);
						Debug.Log("FOXY Wants to Kill, Door CLOSED; Wait!");
                  		foxyStateKill.audio.clip = audioDoorBang;
                        foxyStateKill.audio.Play();
						
					}
					killAttemptCount += Time.deltaTime;
					// This assigns consExternal the drain for the current frame rather than adding
					// to it. With the defaults, the banging lasts 6 seconds at 3 per second before
					// the retreat.
					if(killAttemptCount > killThreshold) {
						foxyStateKill.audio.Stop();
						doorDamage += doorDamageInc;
						Debug.Log("FOXY Cannot Kill, Retreat; Next Knock " + doorDamage + " power pts per sec");
						resetFoxy();
					} else
						systemPower.consExternal = doorDamage * Time.deltaTime;
				} else {
					// killInitiated makes sure the kill is started only once. The stage-4
					// coroutine can wait 0.25 seconds, and animState stays 3 until that wait ends.
					if(!killInitiated) {
						Debug.Log("FOXY Wants to Kill, GO!");
                  		foxyStateKill.audio.Stop();
						killInitiated = true;
						killLight.enabled = true;
						StartCoroutine(processStateChange(4));
					}
				}
			}
		} else if(animState == 4) {
				// Only with endGame off does the creature reset, killDuration seconds after the
				// kill animation ends. With endGame on, gameState 2 stops Update at the earlier
				// check.
				if(!foxyStateKill.animation.isPlaying && !endGame) {
					killCount += Time.deltaTime;
					if(killCount >= killDuration) resetFoxy();
				}
		}
	}
	
	/// <summary>
	/// GetComponentsInChildren also returns renderers on obj itself, so the whole hierarchy is
	/// switched.
	/// </summary>
	public virtual void toggleRenderers (GameObject obj, bool tog) {
		Renderer[] rend = null;
		rend = obj.GetComponentsInChildren<Renderer>();
		foreach (var render in rend){
			render.enabled = tog;
		}
	}
	
	/// <summary>
	/// Everything is hidden first, so only the chosen stage's objects end up visible. Stages 3 and
	/// 4 both keep curtain 2 shown. A value outside 0 to 4 leaves everything hidden but is still
	/// recorded as the stage.
	/// </summary>
	public virtual IEnumerator processStateChange (int nState) {
	curtainState00.renderer.enabled = false;
	toggleRenderers( curtainState00, false);
	curtainState01.renderer.enabled = false;
	toggleRenderers( curtainState01, false);
	curtainState02.renderer.enabled = false;
	toggleRenderers( curtainState02, false);
	
	toggleRenderers( foxyStatePeek, false);
	toggleRenderers( foxyStateWind, false);
	toggleRenderers( foxyStateRun, false);
	toggleRenderers( foxyStateKill, false);
	
	switch (nState) {
			case 0:
				curtainState00.renderer.enabled = true;
				toggleRenderers( curtainState00, true);
				break;
			case 1:
				toggleRenderers( foxyStatePeek, true);
				curtainState01.renderer.enabled = true;
				toggleRenderers( curtainState01, true);
				break;
			case 2:
				toggleRenderers( foxyStateWind, true);
				curtainState02.renderer.enabled = true;
				toggleRenderers( curtainState02, true);
				break;
			case 3:
				toggleRenderers( foxyStateRun, true);
				foxyStateRun.animation[foxyStateRun.animation.clip.name].speed = runAnimSpeed;
				foxyStateRun.animation.Play();
				
				curtainState02.renderer.enabled = true;
				toggleRenderers( curtainState02, true);
				killAttempt = true;
				break;
			case 4:
				curtainState02.renderer.enabled = true;
				// If the door had been banged before it opened, there is a 0.25-second pause
				// before the kill. During the pause only curtain 2's own renderer is on.
				if(killAttemptCount > 0) yield return new WaitForSeconds(0.25f);
				if(endGame) {
					systemGame.gameState = 2;
					systemGame.gameOverDelay = 2;
				}
				toggleRenderers( foxyStateKill, true);
				foxyStateKill.animation[foxyStateKill.animation.clip.name].speed = killAnimSpeed;
				foxyStateKill.animation.Play();
				
				toggleRenderers( curtainState02, true);
				break;
		}
		
		// This runs after the switch, so for a delayed kill the stage and its timer change only
		// after the wait.
		animState = nState;
		stateHeldFor = 0;

	}
}
