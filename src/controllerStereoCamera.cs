/*
 * Runs a three-tier stereo camera rig in which each quality level has its own left/right camera
 * pair and its own mono, ana, hsbs and vsbs display surfaces. Start restores the saved mode and
 * level from PlayerPrefs and calls updateCamera. updateCamera switches every tier off, enables at
 * most one tier's cameras and surfaces, and saves the choice. Update reads Shift-held key chords
 * to change separation, convergence, mode or level, then pushes changed values to all six cameras
 * and all surface texture offsets. The four label TextMeshes appear on changes and hide after
 * qualityShow seconds.
 */
using UnityEngine;

[System.Serializable]
public class controllerStereoCamera : MonoBehaviour
{
	public GameObject cameraLeft;
	public GameObject cameraRight;
	public GameObject cameraLeftMid;
	public GameObject cameraRightMid;
	public GameObject cameraLeftLow;
	public GameObject cameraRightLow;
	public GameObject stereoLabel;
	public GameObject stereoIndicator;
	public GameObject qualityLabel;
	public GameObject qualityIndicator;
	/// <summary>
	/// Seconds the labels stay visible; Update adds Time.deltaTime to qualityShowCount until it
	/// passes this value, and the counter is reset whenever the labels are shown.
	/// </summary>
	public float qualityShow = 3f;
	private float qualityShowCount;
	
	/// <summary>
	/// Percentage of separationCeil used as each camera's horizontal offset; Update moves it in
	/// steps of 5 and clamps it to 5..100.
	/// </summary>
	public float separation = 50f;
	/// <summary>
	/// Update compares separation against this; it is set to -1 after a convergence change so the
	/// offsets are recomputed.
	/// </summary>
	private float lastSeparation = 50f;
	/// <summary>
	/// Lower bound on the computed offset, applied after scaling by separationCeil.
	/// </summary>
	public float separationFloor = 0.001f;
	public float separationCeil = 0.1f;	
	
	/// <summary>
	/// Clamped to 0..convCeil in Update; any frame it differs from lastConv, every camera yaws by
	/// convInc.
	/// </summary>
	public float convergence;
	private float lastConv;
	public float convCeil = 2.0f;
	public float convOffset = 1.0f;
	/// <summary>
	/// Amount added to convergence per frame while an arrow is held, and also the yaw in degrees
	/// each camera turns in a frame where convergence changed.
	/// </summary>
	private float convInc = 0.01f;
	
	/// <summary>
	/// Per-tier surfaces: the sHsbs pair shows mode hsbs, the sOu pair vsbs, the sAn pair ana, and
	/// sMono mode mono; unsuffixed ones belong to level 2, Mid to level 1, Low to level 0.
	/// </summary>
	public GameObject sHsbsL;
	public GameObject sHsbsR;
	public GameObject sOuL;
	public GameObject sOuR;
	public GameObject sAnL;
	public GameObject sAnR;
	public GameObject sMono;
	public GameObject sHsbsLMid;
	public GameObject sHsbsRMid;
	public GameObject sOuLMid;
	public GameObject sOuRMid;
	public GameObject sAnLMid;
	public GameObject sAnRMid;
	public GameObject sMonoMid;
	public GameObject sHsbsLLow;
	public GameObject sHsbsRLow;
	public GameObject sOuLLow;
	public GameObject sOuRLow;
	public GameObject sAnLLow;
	public GameObject sAnRLow;
	public GameObject sMonoLow;
	
	/// <summary>
	/// Static, so shared by every instance; Update cycles it through 0, 1, 2.
	/// </summary>
	[System.NonSerialized]
	public static int qualityLevel = 1;
	public string curCamMode = "mono"; // mono, ana, hsbs, vsbs
	
	void Start ()
	{
		// An empty stored string falls back to mono, the same as a missing key.
		string c = PlayerPrefs.GetString("cameraMode", "mono");
		if(c == string.Empty)
		{
			c = "mono";
		}
		
		int qual = 1;
		qual = PlayerPrefs.GetInt("qualityLevel", 1); 
		
		if(qual == null)
		{ qual = 1; }
		qualityLevel = qual;
		
		// Labels start hidden, and the first updateCamera call only sets started, so they stay
		// hidden at launch.
		qualityLabel.renderer.enabled = false;
		qualityIndicator.renderer.enabled = false;
		updateCamera(c);	
	}

	/// <summary>
	/// Turns off every surface renderer and camera in all three tiers first, so a switch never
	/// leaves an earlier combination visible, then enables the left camera of the tier matching
	/// qualityLevel plus the mode's surfaces.
	/// </summary>
	public virtual void  updateCamera ( string camMode  ){

		sHsbsL.transform.renderer.enabled = false;
		sHsbsR.transform.renderer.enabled = false;
		sOuL.transform.renderer.enabled = false;
		sOuR.transform.renderer.enabled = false;
		sAnL.transform.renderer.enabled = false;
		sAnR.transform.renderer.enabled = false;
		sMono.transform.renderer.enabled = false;
		((Camera)cameraLeft.GetComponent(typeof(Camera))).enabled = false;
		((Camera)cameraRight.GetComponent(typeof(Camera))).enabled = false;

		sHsbsLMid.transform.renderer.enabled = false;
		sHsbsRMid.transform.renderer.enabled = false;
		sOuLMid.transform.renderer.enabled = false;
		sOuRMid.transform.renderer.enabled = false;
		sAnLMid.transform.renderer.enabled = false;
		sAnRMid.transform.renderer.enabled = false;
		sMonoMid.transform.renderer.enabled = false;
		((Camera)cameraLeftMid.GetComponent(typeof(Camera))).enabled = false;
		((Camera)cameraRightMid.GetComponent(typeof(Camera))).enabled = false;

		sHsbsLLow.transform.renderer.enabled = false;
		sHsbsRLow.transform.renderer.enabled = false;
		sOuLLow.transform.renderer.enabled = false;
		sOuRLow.transform.renderer.enabled = false;
		sAnLLow.transform.renderer.enabled = false;
		sAnRLow.transform.renderer.enabled = false;
		sMonoLow.transform.renderer.enabled = false;
		((Camera)cameraLeftLow.GetComponent(typeof(Camera))).enabled = false;
		((Camera)cameraRightLow.GetComponent(typeof(Camera))).enabled = false;
		
		// Returning here leaves the whole rig dark and skips saving prefs, the label update and
		// the started flag.
		if(disableWholeRig){ return; }

		// Saved before the level switch, so an ana request at level 0 is stored as ana even though
		// mono is shown.
		PlayerPrefs.SetString("cameraMode", camMode);
		PlayerPrefs.SetInt("qualityLevel", qualityLevel); 
		
		// A qualityLevel outside 0..2 matches no case and leaves every camera off.
		switch (qualityLevel)
		{
			case 2:
				((TextMesh)qualityIndicator.GetComponent(typeof(TextMesh))).text = "4x (SS 2560x1440, FXAA, SSAO)";
				((Camera)cameraLeft.GetComponent(typeof(Camera))).enabled = true;
				// Mono uses the left camera alone; each stereo mode also enables the right camera
				// and its L/R surface pair.
				switch (camMode)
				{
				case "mono":
					sMono.transform.renderer.enabled = true;
					break;
				case "ana":
					sAnL.transform.renderer.enabled = true;
					sAnR.transform.renderer.enabled = true;
					((Camera)cameraRight.GetComponent(typeof(Camera))).enabled = true;
					break;
				case "hsbs":
					sHsbsL.transform.renderer.enabled = true;
					sHsbsR.transform.renderer.enabled = true;
					((Camera)cameraRight.GetComponent(typeof(Camera))).enabled = true;
					break;
				case "vsbs":
					sOuL.transform.renderer.enabled = true;
					sOuR.transform.renderer.enabled = true;
					((Camera)cameraRight.GetComponent(typeof(Camera))).enabled = true;
					break;
				}
			break;
	
			case 1:
				((TextMesh)qualityIndicator.GetComponent(typeof(TextMesh))).text = "2x (SS 2400x1350, FXAA)";
				((Camera)cameraLeftMid.GetComponent(typeof(Camera))).enabled = true;
	
				switch (camMode)
				{
				case "mono":
					sMonoMid.transform.renderer.enabled = true;
					break;
				case "ana":
					sAnLMid.transform.renderer.enabled = true;
					sAnRMid.transform.renderer.enabled = true;
					((Camera)cameraRightMid.GetComponent(typeof(Camera))).enabled = true;
					break;
				case "hsbs":
					sHsbsLMid.transform.renderer.enabled = true;
					sHsbsRMid.transform.renderer.enabled = true;
					((Camera)cameraRightMid.GetComponent(typeof(Camera))).enabled = true;
					break;
				case "vsbs":
					sOuLMid.transform.renderer.enabled = true;
					sOuRMid.transform.renderer.enabled = true;
					((Camera)cameraRightMid.GetComponent(typeof(Camera))).enabled = true;
					break;
				}
			break;
	
			case 0:
				((TextMesh)qualityIndicator.GetComponent(typeof(TextMesh))).text = "1x (1280x720, No FX; Anaglyph 3D not available)";
				((Camera)cameraLeftLow.GetComponent(typeof(Camera))).enabled = true;
	
				switch (camMode)
				{
				// At this level ana falls through to mono, and camMode is rewritten before
				// curCamMode is set.
				case "mono":
				case "ana":
					camMode = "mono";
					sMonoLow.transform.renderer.enabled = true;
					break;
				case "hsbs":
					sHsbsLLow.transform.renderer.enabled = true;
					sHsbsRLow.transform.renderer.enabled = true;
					((Camera)cameraRightLow.GetComponent(typeof(Camera))).enabled = true;
					break;
				case "vsbs":
					sOuLLow.transform.renderer.enabled = true;
					sOuRLow.transform.renderer.enabled = true;
					((Camera)cameraRightLow.GetComponent(typeof(Camera))).enabled = true;
				break;
				}
			break;
		}
		
		// An unrecognised mode string enables no surface but still becomes curCamMode;
		// updateStereoLabel then leaves the indicator text unchanged.
		curCamMode = camMode;
	
		updateStereoLabel();
		// The first call, from Start, only sets started; later calls show all four labels and
		// restart the hide timer.
		if(started){
			qualityShowCount = 0;
			qualityLabel.renderer.enabled = true;
			qualityIndicator.renderer.enabled = true;
			stereoLabel.renderer.enabled = true;
			stereoIndicator.renderer.enabled = true;
		} else {
			started = true;
		}
		
	}
	
	/// <summary>
	/// Stays false until an updateCamera call gets past the disableWholeRig check.
	/// </summary>
	private bool started = false;
	
	/// <summary>
	/// Writes the mode and current values to stereoIndicator, with convergence rounded to steps of
	/// 0.02: 0.315 gives round(15.75) = 16, so 0.32.
	/// </summary>
	public virtual void  updateStereoLabel (){
		float convclean = 0;
		convclean = Mathf.Round(convergence * 50);
		convclean /= 50;

		switch (curCamMode)
		{
		case "mono":
			((TextMesh)stereoIndicator.GetComponent(typeof(TextMesh))).text = "Off";
			break;
		case "ana":
			((TextMesh)stereoIndicator.GetComponent(typeof(TextMesh))).text = "Anaglyph (Sep:" + separation + "% Conv:" + convclean + " deg)";
			break;
		case "hsbs":
			((TextMesh)stereoIndicator.GetComponent(typeof(TextMesh))).text = "Half Side by Side (Sep:" + separation + "% Conv:" + convclean + " deg)";
			break;
		case "vsbs":
			((TextMesh)stereoIndicator.GetComponent(typeof(TextMesh))).text = "Half Over/Under (Sep:" + separation + "% Conv:" + convclean + " deg)";
			break;
		}
	}

	/// <summary>
	/// When true, updateCamera disables everything and returns early, while Update still moves the
	/// cameras and texture offsets.
	/// </summary>
	public bool disableWholeRig = false;

	
	void Update ()
	{
		
		// Every control needs Shift held; holding Shift while the labels are hidden also shows
		// them and restarts their timer.
		if (Input.GetKey(KeyCode.LeftShift)||Input.GetKey(KeyCode.RightShift)) {
			if(!qualityLabel.renderer.enabled){
				qualityShowCount = 0;
				qualityLabel.renderer.enabled = true;
				qualityIndicator.renderer.enabled = true;
				stereoLabel.renderer.enabled = true;
				stereoIndicator.renderer.enabled = true;
			}
			
			// Separation changes once per key press, while convergence changes every frame an
			// arrow is held.
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				separation += 5f;
			}
			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				separation -= 5f;
			}
			if (Input.GetKey(KeyCode.LeftArrow))
			{
				convergence += convInc;
			}
			if (Input.GetKey(KeyCode.RightArrow))
			{
				convergence -= convInc;
			}
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				updateCamera("mono");
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				updateCamera("hsbs");
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				updateCamera("vsbs");
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				updateCamera("ana");
			}
			// Cycles the level 0, 1, 2, 0 and rebuilds the rig with the current mode.
			if (Input.GetKeyDown(KeyCode.Alpha9))
			{
				qualityLevel += 1;
				if(qualityLevel > 2){ qualityLevel = 0; }
				updateCamera(curCamMode);
			}
			
			// Values changed above are clamped here before the apply steps below run in the same
			// frame.
			if (convergence > convCeil)
			{
				convergence = convCeil;
			}
			if (convergence < 0)
			{
				convergence = 0;
			}
			if (separation > 100)
			{
				separation = 100;
			}
			if (separation < 5)
			{
				separation = 5;
			}
			
		}


		// Left cameras yaw by +convInc and right cameras by -convInc when convergence rises, and
		// the reverse when it falls; lastSeparation is then invalidated so the texture offsets
		// pick up the new convergence.
		if (lastConv != convergence) {
			if (lastConv < convergence) {
				Debug.Log("STEREO Convergence Increased to " + convergence);
				cameraLeft.transform.Rotate(0, convInc, 0);
				cameraRight.transform.Rotate(0, -convInc, 0);

				cameraLeftMid.transform.Rotate(0, convInc, 0);
				cameraRightMid.transform.Rotate(0, -convInc, 0);
				
				cameraLeftLow.transform.Rotate(0, convInc, 0);
				cameraRightLow.transform.Rotate(0, -convInc, 0);
			} else {
				Debug.Log("STEREO Convergence Decreased to " + convergence);
				cameraLeft.transform.Rotate(0, -convInc, 0);
				cameraRight.transform.Rotate(0, convInc, 0);

				cameraLeftMid.transform.Rotate(0, -convInc, 0);
				cameraRightMid.transform.Rotate(0, convInc, 0);

				cameraLeftLow.transform.Rotate(0, -convInc, 0);
				cameraRightLow.transform.Rotate(0, convInc, 0);
			}
			updateStereoLabel();
			lastSeparation = -1.0f;
		}
		
		// Offset a is separation/100 * separationCeil, floored at separationFloor; with 50 and
		// 0.1, a = 0.05, so left cameras move to x = -0.05 and right cameras to +0.05 in every
		// tier.
		if (lastSeparation != separation) {
			
			Debug.Log ("STEREO Separation changed to "+ separation + "% modifying...");
			float a = 0;
			a = separation / 100;
			a = a * separationCeil;
			Debug.Log("--->Actual value: "+ a + " ");
			if(a < separationFloor){ a = separationFloor; }
			float b = 0.0f - a;
			
			Vector3 pos = cameraLeft.transform.localPosition;
			pos.x = b;
			cameraLeft.transform.localPosition = pos;
			pos = cameraRight.transform.localPosition;
			pos.x = a;
			cameraRight.transform.localPosition = pos;
			
			pos = cameraLeftMid.transform.localPosition;
			pos.x = 0.0f - a;
			cameraLeftMid.transform.localPosition = pos;
			pos = cameraRightMid.transform.localPosition;
			pos.x = a;
			cameraRightMid.transform.localPosition = pos;

			pos = cameraLeftLow.transform.localPosition;
			pos.x = 0.0f - a;
			cameraLeftLow.transform.localPosition = pos;
			pos = cameraRightLow.transform.localPosition;
			pos.x = a;
			cameraRightLow.transform.localPosition = pos;
			
			// The texture shift shrinks as convergence rises: with convOffset 1 and convergence
			// 0.6, 0.05 * (1 - 0.2) = 0.04; left surfaces get +a and right surfaces -a in all
			// tiers, shown or not.
			a *= (convOffset - (convergence / 3));
			
			sHsbsL.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sHsbsR.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sOuL.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sOuR.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sAnL.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sAnR.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));

			sHsbsLMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sHsbsRMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sOuLMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sOuRMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sAnLMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sAnRMid.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));

			sHsbsLLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sHsbsRLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sOuLLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sOuRLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			sAnLLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(a, 0));
			sAnRLow.transform.renderer.material.SetTextureOffset("_MainTex", new Vector2(-a, 0));
			
			updateStereoLabel();
		}
		
		// Recorded after both blocks so the next frame reacts only to new changes.
		lastConv = convergence;
		lastSeparation = separation;
		
		// All four labels hide together once qualityShowCount passes qualityShow, and the counter
		// resets.
		if(qualityLabel.renderer.enabled){
			qualityShowCount += Time.deltaTime;
			if(qualityShowCount > qualityShow){
				qualityLabel.renderer.enabled = false;
				qualityIndicator.renderer.enabled = false;
				stereoLabel.renderer.enabled = false;
				stereoIndicator.renderer.enabled = false;
				qualityShowCount = 0;
			}
		}
		
	}
}
