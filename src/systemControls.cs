/*
 * Reads the keyboard and mouse once per frame into static flags that other scripts poll:
 * actionPressed for the main action and actionAuxPressed for a left click. Start resets these
 * flags. In any scene other than scene 1, it also turns the surveillance camera system off.
 */
using System;
using UnityEngine;

[System.Serializable]
public class systemControls : MonoBehaviour {
	[System.NonSerialized]
	public static  bool     leftLight    ;
	[System.NonSerialized]
	public static  bool     rightLight   ;
	[System.NonSerialized]
	public static  int      cameraAt = 1 ;
	[System.NonSerialized]
	public static  bool     cameraActive ;
	[System.NonSerialized]
	public static  bool     actionPressed;
	[System.NonSerialized]
	public static  bool     actionAuxPressed;

	/// <summary>
	/// Static fields keep their values when a new scene loads, so each new instance puts them back
	/// to their defaults here.
	/// </summary>
	public virtual void Start () {
			leftLight              = false;
			rightLight             = false;
			cameraActive           = false;
			cameraAt               = 1;
			actionPressed          = false;
			actionAuxPressed       = false;

        if(systemGame._sceneNumber!=1) {
            Debug.Log("CONTROLS: Reset cam system to inactive!");
            controllerSurveillance.cameraSystemActive = false;
            controllerSurveillance.cameraActive = 0;
        }
    }

	public virtual void Update ()
	{
		processControls ();
	}

	public virtual void processControls () {
		// While controls are locked in scene 1 the flags are cleared and no input is read.
		if(systemGame.lockControls && systemGame._sceneNumber==1 ) { actionPressed = false; actionAuxPressed = false; return; }
		// The flags are cleared every frame, so each one is true only during the frame in which
		// the press happened.
		actionPressed               = false;
		actionAuxPressed            = false;
		bool actionFire = false;

        // Space always fires. A left click fires only while the camera system is off.
        if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
            if(Input.GetKeyDown(KeyCode.Space)) actionFire  = true;
			        else if(!controllerSurveillance.cameraSystemActive) actionFire = true;

        if(Input.GetMouseButtonDown(1)) 
			actionFire = true;

		// While the camera system is active, firing closes the camera view by setting cameraActive
		// to 0 instead of raising actionPressed. For example, a right click with the cameras up
		// gives cameraActive 0, and actionPressed stays false.
		if(actionFire) 
			if(!controllerSurveillance.cameraSystemActive) actionPressed = true;
					else controllerSurveillance.cameraActive = 0;

        // This ignores the camera state, so a left click with the cameras off sets both flags.
        if(Input.GetMouseButtonDown(0)) 
			actionAuxPressed = true;
	}
}
