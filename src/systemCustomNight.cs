/*
 * Holds eight custom-night values in static fields, so the values are shared by every instance and
 * across scenes. Each instance shows them as numbers in TextMesh objects. Any script can set
 * updateValues, and the next Update then clamps the values and redraws them. In a game scene, the
 * value labels exist only at difficulty 5, where they appear while Left Shift is held with the
 * camera view closed. At any other difficulty the indicator object is destroyed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class systemCustomNight : MonoBehaviour {

	/// <summary>
	/// Each value starts at 6, and updateCustomValues keeps it within 0 to 20.
	/// </summary>
	[System.NonSerialized]
	public static  int      puBoAct   = 6  ;
	[System.NonSerialized]
	public static  int      puBoAI    = 6  ;
	[System.NonSerialized]
	public static  int      puChAct   = 6  ;
	[System.NonSerialized]
	public static  int      puChAI    = 6  ;
	[System.NonSerialized]
	public static  int      puFrAct   = 6  ;
	[System.NonSerialized]
	public static  int      puFrAI    = 6  ;
	[System.NonSerialized]
	public static  int      puFxAct  = 6   ;
	[System.NonSerialized]
	public static  int      puNmAct   = 6  ;
	[System.NonSerialized]
	public static  bool     pickupValues   ;
	/// <summary>
	/// A one-shot request flag: Update refreshes the display once and then clears it.
	/// </summary>
	[System.NonSerialized]
	public static  bool     updateValues   ;

	public bool    isCustomSelect;
	public bool    isGameScene;
	public GameObject  objBoAct;
	public GameObject  objBoAI;
	public GameObject  objChAct;
	public GameObject  objChAI;
	public GameObject  objFrAct;
	public GameObject  objFrAI;
	public GameObject  objFxAct;
	public GameObject  objNmAct;
	public GameObject  objIndicator;

	public GameObject  lblFr;
	public GameObject  lblBo;
	public GameObject  lblCh;
	public GameObject  lblFx;
	public GameObject  lblNm;
	public GameObject  lblAc;
	public GameObject  lblAI;

	/// <summary>
	/// Set when the indicator has been destroyed. togLabels then returns at once, so labels are
	/// never toggled at a difficulty other than 5.
	/// </summary>
	private  bool    destroyedInd;
	
	public virtual void Start () {
		destroyedInd = false;
        // The inner else belongs to the difficulty test, and the else on the later line belongs to
        // isGameScene. A game scene at difficulty 3 destroys the indicator. At difficulty 5 it
        // draws the values and then hides the labels. Any other scene only draws the values.
        if(isGameScene) if(systemGame.difficultyLevel!=5) {
                            UnityEngine.Object.Destroy(objIndicator);
                            destroyedInd = true;
                        } else {
                            updateCustomValues();
                            togLabels(false);
                        }
                else updateCustomValues();


        if(isCustomSelect){
            pickupValues = true;
        }
	}
	
	/// <summary>
	/// Shows or hides all fifteen renderers together: the eight value displays and the seven
	/// captions.
	/// </summary>
	public virtual void togLabels (bool st) {
		if(destroyedInd) return;

        objBoAct.renderer.enabled = st;
        objBoAI.renderer.enabled  = st;
        objChAct.renderer.enabled = st;
        objChAI.renderer.enabled  = st;
        objFrAct.renderer.enabled = st;
        objFrAI.renderer.enabled  = st;
        objFxAct.renderer.enabled = st;
        objNmAct.renderer.enabled = st;

        lblFr.renderer.enabled = st;
        lblBo.renderer.enabled = st;
        lblCh.renderer.enabled = st;
        lblFx.renderer.enabled = st;
        lblNm.renderer.enabled = st;
        lblAc.renderer.enabled = st;
        lblAI.renderer.enabled = st;

	}

	public virtual void Update () {
        if(updateValues) {
            updateCustomValues();
            updateValues = false;
        }

        if(isGameScene) {
            // At difficulty 5, once gameState is 2, the method returns before toggling, so the
            // labels stay as they were.
            if(systemGame.gameState==2 && systemGame.difficultyLevel==5 && !destroyedInd) return;

			// The labels show only while Shift is held and cameraActive is 0. objBoAct's renderer
			// serves as the marker of visibility, so the hide call runs once after release and not
			// on every frame.
			if(Input.GetKey(KeyCode.LeftShift) && controllerSurveillance.cameraActive == 0) togLabels(true);
			else if(!destroyedInd && objBoAct.renderer.enabled) togLabels(false);
		}
	}

	/// <summary>
	/// Clamps every value into the range 0 to 20 before writing it. For example, -3 becomes 0 and
	/// 25 becomes 20. Adding string.Empty turns the int into the text that is shown.
	/// </summary>
	public virtual void updateCustomValues () {

	if(puBoAct < 0)     puBoAct = 0; 
	if(puBoAI < 0)      puBoAI  = 0; 
	if(puChAct < 0)     puChAct = 0; 
	if(puChAI < 0)      puChAI  = 0; 
	if(puFrAct < 0)     puFrAct = 0; 
	if(puFrAI < 0)      puFrAI  = 0; 
	if(puFxAct < 0)     puFxAct = 0; 
	if(puNmAct < 0)     puNmAct = 0; 

	if(puBoAct > 20)     puBoAct = 20; 
	if(puBoAI > 20)      puBoAI = 20; 
	if(puChAct > 20)     puChAct = 20; 
	if(puChAI > 20)      puChAI = 20; 
	if(puFrAct > 20)     puFrAct = 20; 
	if(puFrAI > 20)      puFrAI = 20; 
	if(puFxAct > 20)     puFxAct = 20; 
	if(puNmAct > 20)     puNmAct = 20; 
	
        ((TextMesh)objBoAct.GetComponent(typeof(TextMesh))).text = puBoAct + string.Empty;
        ((TextMesh)objBoAI.GetComponent(typeof(TextMesh))).text  = puBoAI + string.Empty;
        ((TextMesh)objChAct.GetComponent(typeof(TextMesh))).text = puChAct + string.Empty;
        ((TextMesh)objChAI.GetComponent(typeof(TextMesh))).text  = puChAI + string.Empty;
        ((TextMesh)objFrAct.GetComponent(typeof(TextMesh))).text = puFrAct + string.Empty;
        ((TextMesh)objFrAI.GetComponent(typeof(TextMesh))).text  = puFrAI + string.Empty;
        ((TextMesh)objFxAct.GetComponent(typeof(TextMesh))).text = puFxAct + string.Empty;
        ((TextMesh)objNmAct.GetComponent(typeof(TextMesh))).text = puNmAct + string.Empty;
	}
}
