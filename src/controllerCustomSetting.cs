/*
 * A clickable custom-night button. While its trigger overlaps the object named "mousePlane" and
 * the left button is pressed, processAction plays playSound through the AudioSource on
 * "_ScriptRunner". It then adds +1 or -1 (set by dirAffect) to one systemCustomNight counter,
 * chosen by animAffect and aspectAffect. Last, it sets systemCustomNight.updateValues.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class controllerCustomSetting : MonoBehaviour {
	public string animAffect = "freddy";
	public string aspectAffect = "act";
	public bool dirAffect = true;
	public AudioClip playSound;
	public GameObject affectObject;
	/// <summary>
	/// Minimum seconds between repeats while the button is held down.
	/// </summary>
	private float repeatSelect = 0.1F;
	
	private GameObject parentObject;
	private AudioSource audioTrack;
	
	private bool dontRepeat;
	/// <summary>
	/// Starts above repeatSelect, so the first press fires at once. Example: after a fire it
	/// returns to 0 and must grow past 0.1 before the next one.
	/// </summary>
	private float repeatSelTime = 1;
	public bool requireClick;
	
	public virtual void Start () {
		dontRepeat = false;
		parentObject = GameObject.Find("_ScriptRunner");
		audioTrack = (AudioSource)parentObject.GetComponent(typeof(AudioSource));
	}
	
	public virtual void Update () {
	}
	
	public virtual IEnumerator processAction () {
		int dirValue = 1;
		// dirAffect false makes the button decrement instead of increment.
		if (dirAffect == false) dirValue = -1;
		
		audioTrack.clip = playSound;
		audioTrack.Play();

        if (animAffect == "freddy") {
			if (aspectAffect == "act") systemCustomNight.puFrAct += dirValue;
			else systemCustomNight.puFrAI += dirValue;
		} else if (animAffect == "bonnie") {
			if (aspectAffect == "act") systemCustomNight.puBoAct += dirValue;
			else systemCustomNight.puBoAI += dirValue;
		} else if (animAffect == "chica") {
			if (aspectAffect == "act") systemCustomNight.puChAct += dirValue;
			else systemCustomNight.puChAI += dirValue;
		} else if (animAffect == "foxy") {
			// "foxy" and "nightmare" each have a single counter, so aspectAffect is ignored for
			// them.
			systemCustomNight.puFxAct += dirValue;
		} else if (animAffect == "nightmare") {
			systemCustomNight.puNmAct += dirValue;
		} else if (animAffect == "start") {
			// The "start" button sets difficulty 5 and swaps which renderer is visible, then waits
			// 0.5 s before loading level 1.
			systemGame.difficultyLevel = 5;			
			affectObject.renderer.enabled = true;
			renderer.enabled = false;
			systemCustomNight.pickupValues = true;
			yield return new WaitForSeconds(0.5f);
			Application.LoadLevel(1);
		}

		// Reached for every animAffect value, including unmatched ones, which only play the sound.
		systemCustomNight.updateValues = true;

	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		checkAction(other);
	}
	
	public virtual void OnTriggerStay ( Collider other  ) {
		checkAction(other);
	}

	public virtual void checkAction ( Collider other  ) {	
		if (other.gameObject.name == "mousePlane") {
			if (requireClick == false) {
				if (Input.GetMouseButton(0) == true) {
					// Both OnTriggerEnter and OnTriggerStay call this, so the timer adds
					// Time.deltaTime once per trigger callback.
					if (repeatSelTime > repeatSelect) {
						StartCoroutine(processAction());
						repeatSelTime = 0;
					} else {
						repeatSelTime += Time.deltaTime;
					}
				} else {
					// Releasing the button re-arms it, so the next press fires immediately.
					repeatSelTime = 1;
				}
			} else {
				if (Input.GetMouseButtonDown(0) == true) StartCoroutine(processAction());
			}
		}
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		if (other.gameObject.name == "mousePlane") {
			dontRepeat = false;
		}
	}
}
